namespace Common
{
	public sealed class WcfConstants
	{
		#region Constants

		public const string ServiceUriName = @"/LocksmithService/";
		public const string ServiceHttpEndpointName = @"LocksmithHttpEndpoint";
		public const string ServiceTcpEndpointName = @"LocksmithTcpEndpoint";
		public const string AccessToken = @"AccessToken";
        public const string ClientId = @"ClientId";
        /// <summary>
        /// This value is a count used when a close timeout is built. Its unit depends on how the
        /// caller builds the timeout.
        /// </summary>
        public const int DefaultCloseTimeout = 1;

		#endregion
		
		// IIS (used for remote clients) requires at least 100000000, 
		// otherwise it will fail with an HTTP error 403 "Forbidden".
		public const int MaxHttpClientRecvMessageSize = 100000000;

		// no restrictions on tcp client recv
		public const int MaxTcpClientRecvMessageSize = 100000000;

		// this actually prevents serialization of objects with
		// circular references, so could go MUCH lower, but let's keep
		// it high for safety
		public const int MaxObjectsInGraph = 1000000;

		// restricting the recv size for an http server prevents a possible denial-of-service attack
		public const int MaxHttpServerRecvMessageSize = 1048576;//1024k

		// no restrictions on tcp server recv
		public const int MaxTcpServerRecvMessageSize = 100000000;


	}
}
