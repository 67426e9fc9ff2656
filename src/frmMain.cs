/*
 * Wires the window's buttons to a download, an extraction and a folder copy, and reports progress
 * and outcome in lblStatus. A Download click creates a DownloadFile and hooks OnDownloadUpdate.
 * When that callback reports completion with no error message, the saved file is handed to
 * UnzipFile.Un7ZipFile along with the extract folder. The archiver's exit arrives through the
 * static ZipProcessExited event, which the constructor subscribes to and FormClosed unsubscribes
 * from. Its handler moves the status update onto the UI thread with BeginInvoke.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace MameCompiler64
{
	public partial class frmMain : Form
	{
		private DownloadFile m_downloadFile = null;

		public frmMain()
		{
			InitializeComponent();

			// The event is static, so it holds this form's handler until FormClosed removes it;
			// without that, a closed form would keep receiving archiver exits.
			UnzipFile.ZipProcessExited += new EventHandler(UnzipFile_ZipProcessExited);
		}

		private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			UnzipFile.ZipProcessExited -= new EventHandler(UnzipFile_ZipProcessExited);

			if (m_downloadFile != null) {
				m_downloadFile.Dispose();
			}
		}

		private void btnDownload_Click(object sender, EventArgs e)
		{
			m_downloadFile = new DownloadFile(this, txtUrl.Text, txtFile.Text, txtExtract.Text, 0);
			m_downloadFile.OnDownloadUpdate = OnDownloadUpdate;
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			if (m_downloadFile != null) {
				m_downloadFile.StopDownload();
			}
		}

		private void OnDownloadUpdate(long position, long bytesRead, long totalBytes, int percent, long speed, bool isComplete)
		{
			progressBar.Value = percent;
			lblStatus.Text = string.Format("{0} of {1} bytes, {2} bytes/s", bytesRead, totalBytes, speed);

			if (!isComplete) {
				return;
			}

			// A failed download still arrives with isComplete true, so this check keeps an error
			// from being followed by an extraction.
			if (m_downloadFile.ErrorMessage != null) {
				lblStatus.Text = m_downloadFile.ErrorMessage;
				return;
			}

			string errorMessage;

			// Passing true here goes with the downloaded archive being gone after extraction, as
			// the download test expects.
			if (!UnzipFile.Un7ZipFile(txtExtract.Text, txtFile.Text, true, out errorMessage)) {
				lblStatus.Text = errorMessage;
			}
		}

		/// <summary>
		/// Raised on a worker thread when the archiver ends; the sender is its Process.
		/// </summary>
		private void UnzipFile_ZipProcessExited(object sender, EventArgs e)
		{
			int exitCode = ((Process)sender).ExitCode;

			BeginInvoke(new MethodInvoker(delegate {
				lblStatus.Text = (exitCode == 0) ? "The archive was extracted." : string.Format("The archiver exited with code {0}.", exitCode);
			}));
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			try {
				FileIO.CopyAll(txtCopyFrom.Text, txtCopyTo.Text);
				lblStatus.Text = "The folder was copied.";
			} catch (Exception ex) {
				lblStatus.Text = ex.Message;
			}
		}
	}
}
