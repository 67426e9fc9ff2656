namespace MameCompiler64
{
	/// <summary>
	/// The program's settings that the jobs read.
	/// </summary>
	public static class Settings
	{
		public static class Files
		{
			/// <summary>
			/// The archiver that UnzipFile starts, found on PATH.
			/// </summary>
			public static string ZipExe = "7z";
		}
	}
}
