/*
 * Username and password pair that is set through the public constructor; the protected
 * parameterless constructor and virtual properties let a persistence proxy create and fill it.
 */
namespace WelbeVo.StaffIntranet.Core
{
    public class Credentials
    {
        public Credentials(string username, string password)
        {
            Username = username;
            Password = password;
        }

        protected Credentials()
        {
        }

        public virtual string Username { get; protected set; }
        public virtual string Password { get; protected set; }
    }
}
