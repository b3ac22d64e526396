namespace Plugin {
	/// <summary>
	/// Settings of the plug-in's web service. The game sets URL (scheme, host and port, no
	/// trailing slash) before Advertising starts.
	/// </summary>
	public static class WebService
	{
		/// <summary>
		/// Protocol version; 2 runs the install tracking set-up at start.
		/// </summary>
		public static readonly int VERSION = 2;

		public static string URL;
	}
}
