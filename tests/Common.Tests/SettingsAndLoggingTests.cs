/*
 * Checks settings loading, audit line formatting, client address and user lookups, and value-error
 * logging, all of which use process-wide state. Logged output is read back from the one memory
 * appender configured in App.config. That appender's events pile up across tests, so each
 * assertion filters them by prefix, logger or exception. Tests that change HttpContext.Current,
 * the thread principal or the audit switch restore them in finally blocks, and the assembly
 * attribute stops tests from running in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Common.AuditLogging;
using log4net;
using log4net.Appender;
using log4net.Core;
using Xunit;

// These tests change process-wide state (settings, the thread principal, HttpContext.Current).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    /// <summary>
    /// Audit logging, who and where, logged value errors and settings.
    /// </summary>
    public class SettingsAndLoggingTests
    {
        /// <summary>
        /// What the App.config's memory appender has taken so far.
        /// </summary>
        private static LoggingEvent[] Logged()
        {
            // Single throws unless exactly one memory appender is configured. GetEvents returns
            // the buffer without clearing it, so the result also holds events from earlier tests.
            return LogManager.GetRepository().GetAppenders().OfType<MemoryAppender>().Single().GetEvents();
        }

        #region Settings

        [Fact]
        public void SettingsAreReadFromAppConfig()
        {
            // Fills static fields from the test App.config, and the expected values below must
            // match its entries. For example, TimeSpan(12, 30, 0) is 12 hours 30 minutes.
            new DataConstants().InitializeFromAppConfig();

            Assert.Equal(7, DataConstants.maxNumberTasks);
            Assert.False(DataConstants.manageDB);
            Assert.Equal("north", DataConstants.zone);
            Assert.Equal(new TimeSpan(12, 30, 0), DataConstants.firmwareIndexUpdateThreshold);
            Assert.Equal(LSCheckFWSettingListEnableType.EnableOnSet, DataConstants.eapFWWhiteListSetting);
            Assert.Equal(LSCheckFWSettingListEnableType.EnableOnGetSet, DataConstants.eapFWBlackListSetting);
            Assert.Equal(2, DataConstants.eapRetryLimit);
            Assert.Equal(1000, DataConstants.snmpRequestTimeout);
            Assert.Equal(2000, DataConstants.verificationSnmpRequestTimeout);
            // Only the scheme is checked, so the rest of the URL may change in the config.
            Assert.StartsWith("https://", DataConstants.PRINTER_FW_URL);
        }

        #endregion

        #region Audit logging

        [Fact]
        public void AuditLinesAreWrittenWhileLoggingIsEnabled()
        {
            // Both initializers must leave the switch off, and the web one resets it even after it
            // was set to true.
            AuditDataConstants.InitializeServiceAppLogging();
            Assert.False(AuditDataConstants.enableLogging);
            AuditDataConstants.enableLogging = true;
            AuditDataConstants.InitializeWebAuditLogging();
            Assert.False(AuditDataConstants.enableLogging);

            FileLogger logger = new FileLogger(LogManager.GetLogger(typeof(SettingsAndLoggingTests)));
            // Written while the switch is off, so it must not reach the appender; the count of two
            // below depends on that.
            logger.Info("Sign out", "", "", AuditLoggingOutcome.Failure);
            AuditDataConstants.enableLogging = true;
            try
            {
                // Each of CR and LF in the value becomes an underscore, giving a__b. In the
                // pattern below, four backslashes match the single backslash in the user string.
                logger.Info("Policy changed", "a\r\nb", "CORP\\alice", "192.0.2.7", AuditLoggingOutcome.Success);
                logger.Warn("Sign in", "", "", AuditLoggingOutcome.Failure);
            }
            finally
            {
                // Reset in finally so that a failed assertion cannot leave auditing on for later
                // tests.
                AuditDataConstants.enableLogging = false;
            }

            String[] lines = Logged().Select(e => e.RenderedMessage).Where(m => m.StartsWith("HPSM: ")).ToArray();
            Assert.Equal(2, lines.Length);
            Assert.Matches("^HPSM: Policy changed; time=\"[^\"]+\" value=\"a__b\" user=\"CORP\\\\alice\" source_IP=\"192.0.2.7\" outcome=Success$", lines[0]);
            // The empty value and user fields are dropped entirely, leaving only time and outcome.
            Assert.Matches("^HPSM: Sign in; time=\"[^\"]+\" outcome=Failure$", lines[1]);
        }

        #endregion

        #region Who and where

        /// <summary>
        /// A request from 198.51.100.4 that may carry an X-Forwarded-For header.
        /// </summary>
        private class Request : SimpleWorkerRequest
        {
            /// <summary>
            /// Null means the request carries no forwarded header at all, rather than an empty one.
            /// </summary>
            private readonly String forwardedFor;

            /// <summary>
            /// The base arguments give an application rooted at "/" in the temp folder, with an
            /// empty query and discarded output.
            /// </summary>
            public Request(String forwardedFor)
                : base("/", Path.GetTempPath(), "default.aspx", String.Empty, TextWriter.Null)
            {
                this.forwardedFor = forwardedFor;
            }

            public override String GetRemoteAddress()
            {
                return "198.51.100.4";
            }

            public override String[][] GetUnknownRequestHeaders()
            {
                // Headers are given as name/value pairs, one inner array per header.
                return forwardedFor == null ? new String[0][] : new[] { new[] { "X-Forwarded-For", forwardedFor } };
            }
        }

        [Fact]
        public void TheClientAddressComesFromTheRequest()
        {
            try
            {
                HttpContext.Current = new HttpContext(new Request("203.0.113.5"));
                // The forwarded header does not change the result; the connection address is
                // returned.
                Assert.Equal("198.51.100.4", LogUtils.GetIPAddress());
                HttpContext.Current = new HttpContext(new Request(null));
                Assert.Equal("198.51.100.4", LogUtils.GetIPAddress());
            }
            finally
            {
                HttpContext.Current = null;
            }
            // With no current request, the address is an empty string rather than null.
            Assert.Equal("", LogUtils.GetIPAddress());
        }

        [Fact]
        public void TheUserComesFromTheThreadPrincipal()
        {
            var principal = Thread.CurrentPrincipal;
            try
            {
                Thread.CurrentPrincipal = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim("name", "x"), new Claim("subject", "corp\\Alice") }));
                // Read from the subject claim, not the name claim, with the domain part
                // upper-cased and the account part lower-cased.
                Assert.Equal("CORP\\alice", LogUtils.GetUserName());
                Thread.CurrentPrincipal = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim("name", "x") }));
                // Without a subject claim, the result is empty.
                Assert.Equal("", LogUtils.GetUserName());
            }
            finally
            {
                Thread.CurrentPrincipal = principal;
            }
        }

        #endregion

        #region Logged value errors

        [Fact]
        public void ValueErrorsAreLogged()
        {
            InvalidOperationException cause = new InvalidOperationException("cause of a value error");

            // The first call creates and logs a new exception. The second wraps an existing one,
            // copies its message and logs the cause itself.
            LocksmithValueException created = LocksmithValueException.CreateAndProcessValueException("a value error");
            LocksmithValueException wrapped = LocksmithValueException.ProcessValueException(cause);

            Assert.Equal("a value error", created.Message);
            Assert.Same(cause, wrapped.InnerException);
            Assert.Equal("cause of a value error", wrapped.Message);
            // Both are expected on the common logger at Error level, mixed in with whatever
            // earlier tests logged.
            LoggingEvent[] events = Logged().Where(e => e.LoggerName == LocksmithLog.CommonLoggerId && e.Level == Level.Error).ToArray();
            Assert.Contains(events, e => e.ExceptionObject == created);
            Assert.Contains(events, e => e.ExceptionObject == cause && e.RenderedMessage == "cause of a value error");
        }

        #endregion
    }
}
