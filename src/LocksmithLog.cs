using log4net;
using log4net.Config;


namespace Common
{
    /// <summary>
    /// This class only exposes static loggers.  The loggers are made static so
    /// that all code that needs a logger to log to the database log4net appender
    /// can use the same logger instance.
    /// </summary>
    public sealed class LocksmithLog
    {
        #region Constants

        /// <summary>
        /// These strings are the log4net logger names. Appenders and levels in the configuration
        /// file match on them, so renaming one detaches its configuration.
        /// </summary>
        public const string UILoggerId = "UI";
        public const string ConstraintLoggerId = "Constraint";
        public const string AssessmentLoggerId = "Assessment";
        public const string CommonLoggerId = "Common";
        public const string DataLoggerId = "Data";
        public const string TaskLoggerId = "Task";                    
        public const string ServiceLoggerId = "Service";
        public const string WcfLoggerId = "WCF";
        public const string CtfTestoggerId = "CTFTest";
        public const string WebLoggerId = "Web";
        
        #endregion

        #region Private Objects/Variables

        /// <summary>
        /// The loggers are fetched when the class is first touched, which can be before
        /// XmlConfigurator runs. log4net applies configuration to loggers that already exist, so
        /// these instances still pick it up.
        /// </summary>
        private static readonly ILog uiLogger = LogManager.GetLogger(UILoggerId);
        private static readonly ILog constraintLogger = LogManager.GetLogger(ConstraintLoggerId);
        private static readonly ILog assessmentLogger = LogManager.GetLogger(AssessmentLoggerId);
        private static readonly ILog commonLogger = LogManager.GetLogger(CommonLoggerId);
        private static readonly ILog dataLogger = LogManager.GetLogger(DataLoggerId);
        private static readonly ILog taskLogger = LogManager.GetLogger(TaskLoggerId);
        private static readonly ILog serviceLogger = LogManager.GetLogger(ServiceLoggerId);
        private static readonly ILog wcfLogger = LogManager.GetLogger(WcfLoggerId);
        private static readonly ILog ctfTestLogger = LogManager.GetLogger(CtfTestoggerId);
        private static readonly ILog webLogger = LogManager.GetLogger(WebLoggerId);

        /// <summary>
        /// This flag is not synchronized. Concurrent first calls can each run Configure, which just
        /// reloads the same configuration.
        /// </summary>
        private static bool logConfigured;
        #endregion

        #region Constructors

        /// <summary>
        /// Private constructor to prevent instantiation
        /// </summary>
        private LocksmithLog()
        {
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// CTF test logger
        /// </summary>
        public static ILog CTFTestLogger 
        { 
            get 
            { 
                // Every accessor configures log4net first, so the first logger requested by any
                // caller loads the application configuration.
                ConfigureLogger();
                return ctfTestLogger; 
            } 
        }

		/// <summary>
		/// User interface logger
		/// </summary>
		public static ILog UILogger
		{
			get
			{
                ConfigureLogger();
				return uiLogger;
			}
		}

		/// <summary>
		/// Constraint logger
		/// </summary>
		public static ILog ConstraintLogger
		{
			get
			{
				ConfigureLogger();
				return constraintLogger;
			}
		}

		/// <summary>
		/// Assessment/remediation logger
		/// </summary>
		public static ILog AssessmentLogger
		{
			get
			{
				ConfigureLogger();
				return assessmentLogger;
			}
		}

		/// <summary>
		/// Common logger
		/// </summary>
		public static ILog CommonLogger
		{
			get
			{
				ConfigureLogger();
				return commonLogger;
			}
		}

		/// <summary>
		/// Data access logger
		/// </summary>
		public static ILog DataLogger
		{
			get 
			{
				ConfigureLogger();
				return dataLogger; 
			}
		}

        /// <summary>
        /// Task logger
        /// </summary>
        public static ILog TaskLogger
        {
            get
            {
                ConfigureLogger();
                return taskLogger;
            }
        }

		/// <summary>
		/// Service logger
		/// </summary>
		public static ILog ServiceLogger
		{
			get 
			{
				ConfigureLogger();
				return serviceLogger; 
			}
		}

		/// <summary>
		/// Web logger
		/// </summary>
		public static ILog WebLogger
		{
			get 
			{
				ConfigureLogger();
				return webLogger; 
			}
		}

		/// <summary>
		/// Wcf logger
		/// </summary>
		public static ILog WcfLogger
		{
			get 
			{
				ConfigureLogger();
				return wcfLogger; 
			}
		}

		#endregion

        #region Private methods
        private static void ConfigureLogger()
        {
            if (!logConfigured)
            {
                // This reads the log4net section from the application's configuration file. It
                // runs only once per process, because the flag then stays true.
                XmlConfigurator.Configure();
                logConfigured = true;
            }
        }
        #endregion
	}
}
