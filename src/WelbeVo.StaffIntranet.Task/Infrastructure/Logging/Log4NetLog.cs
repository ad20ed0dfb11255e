/*
 * ILog backed by log4net. Construction loads its configuration from task.log.xml in the bin folder
 * under the application base directory, and each error is written to the staff.task.log logger
 * with a fixed message and the exception attached.
 */
using System;
using log4net;
using System.IO;
using log4net.Config;

namespace WelbeVo.StaffIntranet.Task.Infrastructure.Logging {
    public class Log4NetLog : ILog {
        private log4net.ILog actualLog;

        public Log4NetLog() {
            XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin", "task.log.xml")));
            actualLog = LogManager.GetLogger("staff.task.log");
        }
        #region ILog Members

        public void Error(Exception ex) {
            actualLog.Error("Exception occured", ex);
        }

        #endregion
    }
}
