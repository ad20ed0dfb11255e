/*
 * An administrator keeps its credentials hidden and exposes only a check against other
 * credentials, which requires an exact, case-sensitive match of both username and password.
 */
namespace WelbeVo.StaffIntranet.Core
{
    public class Administrator
    {
        public Administrator(Credentials credentials)
        {
            Credentials = credentials;
        }

        protected Administrator()
        {
        }

        public virtual int Id { get; protected set; }
        protected virtual Credentials Credentials { get; set; }

        public virtual bool AuthenticateAgainst(Credentials credentials)
        {
            // Throws NullReferenceException if the argument or the stored Credentials is null.
            return Credentials.Username == credentials.Username && Credentials.Password == credentials.Password;
        }
    }
}
