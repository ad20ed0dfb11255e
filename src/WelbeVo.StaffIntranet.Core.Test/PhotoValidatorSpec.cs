/*
 * Specifies the two IPhotoValidator implementations that check raw image bytes. NullPhotoValidator
 * accepts any buffer, even one that is not an image, and registers no items. PhotoValidator
 * registers invalidimage for bytes it cannot read as an image, and imagetoosmall or imagetoobig
 * when the picture's dimensions fall outside its limits. The size cases build a real JPEG in
 * memory with System.Drawing, so only the dimension check can fail.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using NUnit.Framework;

namespace WelbeVo.StaffIntranet.Core.Test
{
	[TestFixture, Category("Photo Validator spec")]
	public class When_checking_image_with_null_photo_validator
	{
		[Test]
		public void Should_not_perform_any_validation_against_image_for_staff()
		{
			// A single byte is not a decodable image, so the null validator must pass it without
			// looking at its content.
			byte[] buffer = new byte[]{
				1
			};

			IPhotoValidator photoValidator = new NullPhotoValidator();
			DomainObjectValidationResult result = photoValidator.ValidateAgainst(buffer);

			Assert.IsTrue(result.IsValid);
			Assert.AreEqual(0, result.Results.Count);
		}
	}

	[TestFixture, Category("Photo Validator spec")]
	public class When_checking_image_with_proper_photo_validator
	{

		[Test]
		public void Should_return_correct_validation_item_if_image_is_invalid()
		{
			// The same one-byte buffer fed to the real validator must yield a single invalidimage
			// item.
			byte[] buffer = new byte[]{
				1
			};

			IPhotoValidator photoValidator = new PhotoValidator();
			DomainObjectValidationResult result = photoValidator.ValidateAgainst(buffer);

			Assert.IsFalse(result.IsValid);
			Assert.AreEqual(1, result.Results.Count);

			Assert.AreEqual("invalidimage", result.Results[0].ValidationId);

		}

		[Test]
		public void Should_return_correct_validation_item_if_image_dimensions_are_too_small()
		{
			// A 100 by 100 bitmap lies below the accepted size range, so the image decodes but
			// fails the size check alone.
			using(Bitmap bitmap = new Bitmap(100, 100))
			using(MemoryStream imageStream = new MemoryStream())
			{
				bitmap.Save(imageStream, ImageFormat.Jpeg);
				imageStream.Seek(0, SeekOrigin.Begin);

				IPhotoValidator photoValidator = new PhotoValidator();
				DomainObjectValidationResult result = photoValidator.ValidateAgainst(imageStream.ToArray());

				Assert.IsFalse(result.IsValid);
				Assert.AreEqual(1, result.Results.Count);

				Assert.AreEqual("imagetoosmall", result.Results[0].ValidationId);				
				
			}
		}

		[Test]
		public void Should_return_correct_validation_item_if_image_dimensions_are_too_big()
		{
			// A 1000 by 1000 bitmap lies above the accepted size range; exactly one item is
			// expected, so a too-big image must not also be flagged as too small.
			using(Bitmap bitmap = new Bitmap(1000, 1000))
			using(MemoryStream imageStream = new MemoryStream())
			{
				bitmap.Save(imageStream, ImageFormat.Jpeg);
				imageStream.Seek(0, SeekOrigin.Begin);

				IPhotoValidator photoValidator = new PhotoValidator();
				DomainObjectValidationResult result = photoValidator.ValidateAgainst(imageStream.ToArray());

				Assert.IsFalse(result.IsValid);
				Assert.AreEqual(1, result.Results.Count);

				Assert.AreEqual("imagetoobig", result.Results[0].ValidationId);
			}
		}
	}
}
