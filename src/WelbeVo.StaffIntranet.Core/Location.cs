/*
 * Id and display-value pair for a staff location; the public empty constructor and settable
 * virtual properties let NHibernate build it.
 */
namespace WelbeVo.StaffIntranet.Core
{
    public class Location
    {
        public Location()
        {
        }

        public Location(int id, string value)
        {
            Id = id;
            Value = value;
        }

        public virtual int Id { get; set; }
        public virtual string Value { get; set; }
    }
}
