/*
 * Minimal logging abstraction. Tasks resolve it from IoC and report caught exceptions through
 * Error.
 */
using System;

namespace WelbeVo.StaffIntranet.Task.Infrastructure.Logging {
    public interface ILog {
        void Error(Exception ex);
    }
}
