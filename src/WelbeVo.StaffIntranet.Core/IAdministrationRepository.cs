/*
 * Persistence contract for administrators, which are looked up by username, and for their login
 * sessions, which are keyed by Guid.
 */
using System;

namespace WelbeVo.StaffIntranet.Core
{
    public interface IAdministrationRepository
    {
        Administrator FindAdministratorUsing(string username);
        LoginSession StartSessionFor(Administrator administrator);
        LoginSession FindLoginSessionBy(Guid id);
        void Update(LoginSession session);
        void Delete(LoginSession session);
    }
}
