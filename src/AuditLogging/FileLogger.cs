/*
 * Wraps a log4net logger so that each message is checked against the shared enableLogging switch
 * and passed through Util.FilterUserInputForLogging before it is written. The first instance
 * constructed runs log4net's XML configuration and sets the wrapped logger's level to All; later
 * instances skip this because of a static flag. The audit overloads build a single line from the
 * event, current time, optional value, user and source IP, and the outcome. They route it through
 * the plain Info, Error or Warn methods, so the same switch and filtering apply.
 */
using log4net;
using log4net.Config;
using System;
using System.Text;



namespace Common.AuditLogging
{
    public class FileLogger : ILogger
    {
        private readonly ILog _fileLogger;
        /// <summary>
        /// Shared by all instances, so log4net configuration runs at most once while the flag stays
        /// set.
        /// </summary>
        private static bool fileLogConfigured = false;

        public FileLogger(ILog logger)
        {
            _fileLogger = logger;
            ConfigureFileLogger(_fileLogger);
        }

        private void ConfigureFileLogger(ILog filelogger)
        {
            // The cast assumes the ILog is backed by a log4net hierarchy Logger; the level is set
            // only on the logger passed to the first instance.
            if (!fileLogConfigured)
            {
                // initialize config file - log4net.config - same directory as application
                XmlConfigurator.Configure();

                // set logger detail level to ALL
                ((log4net.Repository.Hierarchy.Logger)filelogger.Logger).Level = log4net.Core.Level.All;
                fileLogConfigured = true;
            }
        }

        public void Debug(object message)
        {
            // Messages are dropped when no logger was given or logging is disabled; the string
            // cast means a non-string message object throws InvalidCastException.
            if ((_fileLogger != null) && AuditDataConstants.enableLogging)
            {
                _fileLogger.Debug(Util.FilterUserInputForLogging((string)message));
            }
        }

        public void Error(object message, Exception exception = null)
        {
            if ((_fileLogger != null) && AuditDataConstants.enableLogging)
            {
                _fileLogger.Error(Util.FilterUserInputForLogging((string)message), exception);
            }
        }

        public void Fatal(object message, Exception exception = null)
        {
            if ((_fileLogger != null) && AuditDataConstants.enableLogging)
            {
                _fileLogger.Fatal(Util.FilterUserInputForLogging((string)message), exception);
            }
        }

        public void Info(object message)
        {
            if ((_fileLogger != null) && AuditDataConstants.enableLogging)
            {
                _fileLogger.Info(Util.FilterUserInputForLogging((string)message));
            }
        }

        // audit logging message methods
        public void Info(string eventType, string user, string ipAddress, AuditLoggingOutcome outcome)
        {
            // Passing an empty parameter1 makes ConstructMessage leave out the value field
            // entirely.
            Info(eventType, string.Empty, user, ipAddress, outcome);
        }

        public void Info(string eventType, string parameter1, string user, string ipAddress, AuditLoggingOutcome outcome)
        {
            string message = ConstructMessage(eventType, parameter1, user, ipAddress, outcome);
            this.Info(message);
        }

        public void Error(string eventType, string user, string ipAddress, AuditLoggingOutcome outcome)
        {
            Error(eventType, string.Empty, user, ipAddress, outcome);
        }

        public void Error(string eventType, string parameter1, string user, string ipAddress, AuditLoggingOutcome outcome)
        {
            string message = ConstructMessage(eventType, parameter1, user, ipAddress, outcome);
            // Calls the plain Error overload with no exception attached.
            this.Error(message);
        }

        public void Warn(string eventType, string user, string ipAddress, AuditLoggingOutcome outcome)
        {
            Warn(eventType, string.Empty, user, ipAddress, outcome);
        }

        public void Warn(string eventType, string parameter1, string user, string ipAddress, AuditLoggingOutcome outcome)
        {
            string message = ConstructMessage(eventType, parameter1, user, ipAddress, outcome);
            // Resolves to Warn(object, Exception) with a null exception, which applies the enable
            // check and filtering.
            this.Warn(message);
        }

        public void Warn(object message, Exception exception = null)
        {
            if ((_fileLogger != null) && AuditDataConstants.enableLogging)
            {
                _fileLogger.Warn(Util.FilterUserInputForLogging((string)message), exception);
            }
        }

        private string ConstructMessage(
            string eventType, string parameter1,
            string user, string ipAddress,
            AuditLoggingOutcome outcome)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("HPSM: ");
            sb.Append(eventType);
            sb.Append(";");

            sb.Append(" time=\"");
            sb.Append(Util.GetCurrentDateTime());
            sb.Append("\"");

            // Optional fields are omitted when null or empty, and values are inserted without
            // escaping, so a quote inside a value appears as is.
            if (!string.IsNullOrEmpty(parameter1))
            {
                sb.Append(" value=\"");
                sb.Append(parameter1);
                sb.Append("\"");
            }
            if (!string.IsNullOrEmpty(user))
            {
                sb.Append(" user=\"");
                sb.Append(user);
                sb.Append("\"");
            }
            if (!string.IsNullOrEmpty(ipAddress))
            {
                sb.Append(" source_IP=\"");
                sb.Append(ipAddress);
                sb.Append("\"");
            }
            // The outcome is always written, unquoted, as the enum member's name.
            sb.Append(" outcome=");
            sb.Append(outcome.ToString());
            return sb.ToString();
        }
    }
}
