/*
 * Decodes the photo bytes with System.Drawing and checks that both width and height lie between
 * 150 and 600 pixels. It reports at most one item per photo.
 */
using System;
using System.Drawing;
using System.IO;

namespace WelbeVo.StaffIntranet.Core
{
    public class PhotoValidator : IPhotoValidator
    {
        const int MINIMUM_SIZE = 150;
        const int MAXIMUM_SIZE = 600;

        public DomainObjectValidationResult ValidateAgainst(byte[] photo)
        {
            DomainObjectValidationResult result = new DomainObjectValidationResult();
            try
            {
                // Undecodable bytes make Image.FromStream throw ArgumentException. A null array
                // makes MemoryStream throw ArgumentNullException, which derives from
                // ArgumentException. Both end in the invalidimage item.
                using (Image image = Image.FromStream(new MemoryStream(photo)))
                {
                    // The too-small test runs first, so a 100x800 image reports only
                    // imagetoosmall. The bounds are inclusive: 150 and 600 pass.
                    if (image.Width < MINIMUM_SIZE || image.Height < MINIMUM_SIZE)
                        result.Register(new ValidationResultItem("imagetoosmall", "image must be at least " + MINIMUM_SIZE + " pixels wide and high"));
                    else if (image.Width > MAXIMUM_SIZE || image.Height > MAXIMUM_SIZE)
                        result.Register(new ValidationResultItem("imagetoobig", "image must be at most " + MAXIMUM_SIZE + " pixels wide and high"));
                }
            }
            catch (ArgumentException)
            {
                result.Register(new ValidationResultItem("invalidimage", "photo is not a valid image"));
            }
            return result;
        }
    }
}
