using System;

namespace Common
{
    /// <summary>
    /// The purpose of this Exception is to notify higher level communication interfaces that there was a
    /// problem with in the implementation. This Exception should never propogate all the
    /// way to client code as our aim is to provide a simplified view of the underlying architectures.
    /// </summary>

    public class LocksmithValueException : Exception
    {

        /// <summary>
        /// Shared message texts for callers to pass as the message argument.
        /// </summary>
        public const string InvalidContents = "Value requested can not be created from value contents";
        public const string InvalidType = "Value type can not be converted to type requested";
        public const string EmptyContents = "Value expected for value type but none found";
        public const string InvalidAction = "Action can not be taken on item specified";

        #region Constructors
        public LocksmithValueException()
            :base()
		{}

		public LocksmithValueException(string message)
			: base(message)
		{	}

		public LocksmithValueException(string message, Exception innerException)
			: base(message, innerException)
		{	}
	
        #endregion

        #region Factories

        /// <summary>
        /// Logs the given exception at error level and wraps it, keeping its message and using it
        /// as the inner exception.
        /// </summary>
        public static LocksmithValueException ProcessValueException(Exception e)
        {
            LocksmithLog.CommonLogger.Error(e.Message, e);
            return new LocksmithValueException(e.Message, e);
        }

        /// <summary>
        /// The exception is built before logging so the log entry carries this exception object;
        /// the caller is expected to throw it.
        /// </summary>
        public static LocksmithValueException CreateAndProcessValueException(string msg)
        {
            LocksmithValueException lvx = new LocksmithValueException(msg);
            LocksmithLog.CommonLogger.Error(lvx.Message, lvx);
            return lvx;
        }

        #endregion
    }
}
