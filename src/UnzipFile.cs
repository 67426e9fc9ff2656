using System;
using System.Diagnostics;
using System.IO;

namespace MameCompiler64
{
	/// <summary>
	/// Starts the external archiver and raises ZipProcessExited when it ends. The statics hold only
	/// the latest call's values, and any running extraction's exit handler reads them.
	/// </summary>
	public class UnzipFile
	{
		private static string m_fileName = null;
		private static bool m_deleteWhenDone = false;

		public static event EventHandler ZipProcessExited;

		public static bool Un7ZipFile(string targetFolder, string fileName, bool deleteWhenDone, out string errorMessage)
		{
			m_fileName = fileName;
			m_deleteWhenDone = deleteWhenDone;

			errorMessage = string.Empty;
			try {
				Process zipProcess = new Process();
				zipProcess.StartInfo.FileName = Settings.Files.ZipExe;
				// Archiver switches: x extracts with full paths, -y answers yes to every prompt,
				// -o names the output folder. The paths are quoted so spaces survive.
				zipProcess.StartInfo.Arguments = string.Format("x -y -o\"{0}\" \"{1}\"", targetFolder, fileName);
				zipProcess.StartInfo.CreateNoWindow = true;
				zipProcess.StartInfo.UseShellExecute = false;

				// Without this, Exited is never raised.
				zipProcess.EnableRaisingEvents = true;
				zipProcess.Exited += new System.EventHandler(zipProcess_Exited);

				return zipProcess.Start();
			} catch (Exception ex) {
				errorMessage = ex.Message;
			}

			return false;
		}

		/// <summary>
		/// Runs on a worker thread, not the UI thread. The archive is deleted, only when the archiver
		/// exited with 0, before subscribers are told; the Process is disposed after them.
		/// </summary>
		private static void zipProcess_Exited(object sender, EventArgs e)
		{
			if (m_deleteWhenDone && ((Process)sender).ExitCode == 0) {
				File.Delete(m_fileName);
			}
			
			if (UnzipFile.ZipProcessExited != null) {
				UnzipFile.ZipProcessExited(sender, e);
			}

			((Process)sender).Dispose();
		}
	}
}
