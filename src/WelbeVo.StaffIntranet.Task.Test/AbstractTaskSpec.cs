/*
 * Common base that the task specs here derive from, extending Specification.
 */
using WelbeVo.BDD;

namespace WelbeVo.StaffIntranet.Task.Test
{
    public abstract class AbstractTaskSpec : Specification
    {
        protected AbstractTaskSpec()
        {
        }
    }
}
