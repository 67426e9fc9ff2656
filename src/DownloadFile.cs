/*
 * Downloads one URL into a local file on a background thread, optionally resuming from a byte
 * offset, and reports progress. The constructor starts the thread at once. DownloadThread streams
 * the response into the file in 4096-byte chunks, updates shared progress fields, and marshals
 * each update to the parent control's thread through OnDownloadUpdate. A final update flagged
 * complete is sent however the thread ends, and a failure message is kept in ErrorMessage.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace MameCompiler64
{
	public class DownloadFile : IDisposable
	{
		private bool disposed = false; //to detect redundant calls

		private const int SPEED_SAMPLE_COUNT = 30;
		
		private Control m_parent;

		private string m_url;
		private string m_destinationFile;
		private string m_extractFolder;
		
		private int m_startPos;
		
		private Thread m_downloadThread;

		private int m_downloadPercent;

		private long m_downloadPosition;
		private long m_bytesRead;
		private long m_totalBytes;
		private long m_downloadSpeed;

		private string m_errorMessage;

		private Stopwatch m_speedTimer;

		public delegate void DownloadUpdateCallback(long position, long bytesRead, long totalBytes, int percent, long speed, bool isComplete);
		public DownloadUpdateCallback OnDownloadUpdate;

		public DownloadFile(Control parent, string url, string destinationFile, string extractFolder, int startPos)
		{
			m_parent = parent;
			m_url = url;
			m_destinationFile = destinationFile;
			m_extractFolder = extractFolder;
			m_startPos = startPos;

			m_speedTimer = new Stopwatch();

			// The thread starts here, so a handler assigned to OnDownloadUpdate after construction
			// only sees updates raised after it is set.
			m_downloadThread = new Thread(DownloadThread);
			m_downloadThread.Name = "Download";
			m_downloadThread.Start();
		}

		/// <summary>
		/// From the given URL, remove the last segment and optional query and return us
		/// with a path to the parent of the URL.
		/// </summary>
		/// <param name="url">URL to work with</param>
		/// <returns></returns>
		private string GetParentUriString(string url) 
		{ 
			Uri u = new Uri(url);
			return u.AbsoluteUri.Remove(u.AbsoluteUri.Length - u.Segments[u.Segments.Length-1].Length - u.Query.Length);
		} 

		private void DownloadThread()
		{
			HttpWebResponse response = null;

			try {
				using (WebClient client = new WebClient()) { 
					client.Headers.Add("Referer", GetParentUriString(m_url));
					client.Headers.Add("Accept-Encoding", "gzip,deflate");
					client.Headers.Add(HttpRequestHeader.UserAgent, "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)");
				
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_url);
					// When the server honours the range, the response carries only the bytes from
					// m_startPos to the end.
					request.AddRange(m_startPos);
				
					request.Credentials = CredentialCache.DefaultCredentials;
				
					response = (HttpWebResponse)request.GetResponse();
					long contentLength = response.ContentLength;
				
					using (System.IO.Stream stream = response.GetResponseStream()) {
						using (System.IO.Stream outputStream = new FileStream(m_destinationFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None)) {
							outputStream.SetLength(m_startPos);
							outputStream.Position = m_startPos;
						
							int bytesRead = 0;
							int index = 0;
							long sampleBytes = 0;
							byte[] buffer = new byte[4096];
						
							m_speedTimer.Start();
						
							while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0) {
								outputStream.Write(buffer, 0, bytesRead);
								sampleBytes += bytesRead;
							
								// The timer runs only around Read and Write, not while the UI
								// callback runs, so the speed reflects transfer time alone.
								m_speedTimer.Stop();
							
								m_downloadPosition = outputStream.Position;
								m_bytesRead = outputStream.Length;
								m_totalBytes = contentLength;

								// Percent is the file length divided by the response's content
								// length; a missing length (-1) gives a negative value, which is
								// clamped to 0.
								m_downloadPercent = Clamp<int>((int)Math.Round(((outputStream.Length * 100.0)/contentLength)), 0, 100);
							
								// Speed is recomputed every sixth chunk; for example, six
								// 4096-byte chunks (24576 bytes) over 50 ms give 491520 bytes per
								// second.
								if (++index > 5) {
									index = 0;
									m_downloadSpeed = Math.Max((long)Math.Round(sampleBytes/(m_speedTimer.ElapsedMilliseconds/(double)1000)), 0);
									sampleBytes = 0;
									m_speedTimer.Reset();
								}
							
								if (OnDownloadUpdate != null && !m_parent.IsDisposed) {
									// Invoke blocks this thread until the parent's UI thread has
									// run the callback; updates stop once the parent is disposed.
									m_parent.Invoke(OnDownloadUpdate, new object[]{m_downloadPosition, m_bytesRead, m_totalBytes, m_downloadPercent, m_downloadSpeed, false});
								}
							
								m_speedTimer.Start();
							}
						}
					}
				}
			} catch (System.Threading.ThreadAbortException ex) {
				m_errorMessage = ex.Message;
			} catch (Exception ex) {
				m_errorMessage = ex.Message;
			} finally {
				if (response != null) {
					response.Close();
					response = null;
				}

				if (m_downloadThread != null) {
					lock (m_downloadThread) {
						m_downloadThread = null;
					}
				}

				if (OnDownloadUpdate != null && !m_parent.IsDisposed) {
					// This update has isComplete set to true after success, failure or abort
					// alike, so ErrorMessage is what distinguishes them.
					m_parent.Invoke(OnDownloadUpdate, new object[]{m_downloadPosition, m_bytesRead, m_totalBytes, m_downloadPercent, m_downloadSpeed, true});
				}
			}
		}

		public void StopDownload()
		{
			if (m_downloadThread != null) {
				lock (m_downloadThread) {
					// The abort still passes through DownloadThread's catch and finally, which
					// send the final update; Join waits at most one second.
					m_downloadThread.Abort();
					m_downloadThread.Join(1000);
					m_downloadThread = null;
				}
			}
		}


		/// <summary>
		/// Returns min when val is below it, max when val is above it, and otherwise val.
		/// </summary>
		private T Clamp<T>(T val, T min, T max) where T : IComparable<T> {
			if (val.CompareTo(min) < 0) return min;
			else if (val.CompareTo(max) > 0) return max;
			else return val;
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!this.disposed) {
				if (disposing) {
					// Free other state (managed objects).
					StopDownload();
				}
			}
			this.disposed = true;
		}

		#endregion

		#region Member Properties
		
		/// <summary>
		/// These return the latest values written by the download thread, read without locking;
		/// each is 0 or null before the first chunk.
		/// </summary>
		public int DownloadPercent
		{
			get {
				return m_downloadPercent;
			}
		}

		public long DownloadPosition
		{
			get {
				return m_downloadPosition;
			}
		}

		public long BytesRead
		{
			get {
				return m_bytesRead;
			}
		}

		public long TotalBytes
		{
			get {
				return m_totalBytes;
			}
		}

		public double DownloadSpeed
		{
			get {
				return m_downloadSpeed;
			}
		}

		public string ErrorMessage
		{
			get {
				return m_errorMessage;
			}
		}

		#endregion
	}
}
