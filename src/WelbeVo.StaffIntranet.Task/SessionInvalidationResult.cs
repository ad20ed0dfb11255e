/*
 * Outcome of InvalidateSessionFor: either the session was deleted, or no session had the given id.
 */
namespace WelbeVo.StaffIntranet.Task {
    public enum SessionInvalidationResult {
        Invalidated,
        NotFound
    }
}
