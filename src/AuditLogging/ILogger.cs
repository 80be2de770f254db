/*
 * Declares a levelled logging contract (Debug, Info, Warn, Error, Fatal) that callers depend on
 * instead of a concrete logger, with free-form messages plus structured audit overloads.
 */
using System;

namespace Common.AuditLogging
{
    /// <summary>
    /// Interface exposing logger to exe/dll's for DIP
    /// </summary>
    public interface ILogger
    {
        void Debug(object message);

        /// <summary>
        /// The exception defaults to null, so a message can be logged without one.
        /// </summary>
        void Error(object message, Exception exception = null);
        /// <summary>
        /// Audit form records event type, user, IP address and outcome.
        /// </summary>
        void Error(string eventType, string user, string ipAddress, AuditLoggingOutcome outcome);
        /// <summary>
        /// Same audit form with one extra parameter after the event type.
        /// </summary>
        void Error(string eventType, string parameter1, string user, string ipAddress, AuditLoggingOutcome outcome);

        void Fatal(object message, Exception exception = null);

        void Info(object message);
        void Info(string eventType, string user, string ipAddress, AuditLoggingOutcome outcome);
        void Info(string eventType, string parameter1, string user, string ipAddress, AuditLoggingOutcome outcome);

        void Warn(object message, Exception exception = null);
        void Warn(string eventType, string user, string ipAddress, AuditLoggingOutcome outcome);
        void Warn(string eventType, string parameter1, string user, string ipAddress, AuditLoggingOutcome outcome);
    }
}
