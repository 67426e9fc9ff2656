/*
 * Drives frmMain through its named controls in a shown window, and each test works in a fresh
 * folder under the temp path. Clicks go through PerformClick, and WaitFor pumps the message loop
 * so that BeginInvoke callbacks and download updates reach lblStatus before the asserts run.
 * Downloads come from an HttpListener on a loopback port. Archives are built by running 7z, so the
 * archiver must be on PATH.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MameCompiler64;
using Xunit;

public class MainWindowTests : IDisposable
{
	private frmMain m_form = new frmMain();
	/// <summary>
	/// A new GUID per test class instance keeps each test's files apart, since xUnit creates one
	/// instance per test.
	/// </summary>
	private string m_temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

	public MainWindowTests()
	{
		Directory.CreateDirectory(m_temp);
		m_form.Show();
	}

	public void Dispose()
	{
		// Closing raises FormClosed, which unsubscribes from ZipProcessExited and disposes any
		// download still held by the form.
		m_form.Close();
	}

	private T Find<T>(string name) where T : Control
	{
		return (T)m_form.Controls.Find(name, true)[0];
	}

	private string Status()
	{
		return Find<Label>("lblStatus").Text;
	}

	private void Click(string button)
	{
		Find<Button>(button).PerformClick();
	}

	private static void WaitFor(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		// Polls every 10 ms for up to 30 seconds; DoEvents is needed because the form's callbacks
		// run on this thread's message loop, so sleeping alone would never let the status change,
		// and the final assert fails the test on timeout.
		while (!done() && watch.Elapsed.TotalSeconds < 30) {
			Application.DoEvents();
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	/// <summary>
	/// A folder in the test's temp folder holding a.txt and sub/b.txt.
	/// </summary>
	private string MakeTree(string name)
	{
		string folder = Path.Combine(m_temp, name);
		Directory.CreateDirectory(Path.Combine(folder, "sub"));
		File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
		File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "b");
		return folder;
	}

	private string MakeArchive()
	{
		string archive = Path.Combine(m_temp, "tree.7z");
		// Archives the contents of the tree folder rather than the folder itself, so extraction
		// puts a.txt and sub/b.txt at the top; stdout is read to the end before waiting so a full
		// pipe cannot stall 7z.
		Process zip = Process.Start(new ProcessStartInfo("7z", "a \"" + archive + "\" .") { WorkingDirectory = MakeTree("tree"), UseShellExecute = false, RedirectStandardOutput = true });
		zip.StandardOutput.ReadToEnd();
		zip.WaitForExit();
		return archive;
	}

	private static void AssertTree(string folder)
	{
		Assert.Equal("a", File.ReadAllText(Path.Combine(folder, "a.txt")));
		Assert.Equal("b", File.ReadAllText(Path.Combine(folder, "sub", "b.txt")));
	}

	/// <summary>
	/// Serves each request on a thread of its own from 127.0.0.1 on a free port, and returns its URL.
	/// </summary>
	private static string Serve(Action<HttpListenerRequest, HttpListenerResponse> respond)
	{
		// Port 0 lets the OS pick a free port, which is released here and then claimed by the
		// HttpListener.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() => {
			while (true) {
				HttpListenerContext context = listener.GetContext();
				// A thread per request stops an endless response from blocking the next one;
				// errors from a client that hung up are swallowed.
				new Thread(() => {
					try {
						respond(context.Request, context.Response);
						context.Response.Close();
					} catch (Exception) {
					}
				}) { IsBackground = true }.Start();
			}
		}) { IsBackground = true }.Start();
		return url + "tree.7z";
	}

	private void Download(string url)
	{
		Find<TextBox>("txtUrl").Text = url;
		Find<TextBox>("txtFile").Text = Path.Combine(m_temp, "download.7z");
		Find<TextBox>("txtExtract").Text = Path.Combine(m_temp, "out");
		Click("btnDownload");
	}

	[Fact]
	public void StartOpensTheWindowWithItsControls()
	{
		Assert.True(m_form.Visible);
		foreach (string name in new[] { "txtUrl", "txtFile", "txtExtract", "btnDownload", "btnStop", "progressBar", "lblStatus", "txtCopyFrom", "txtCopyTo", "btnCopy" }) {
			Assert.Single(m_form.Controls.Find(name, true));
		}
	}

	[Fact]
	public void CopyCopiesTheTreeAndOverwritesOnTheNextCopy()
	{
		string source = MakeTree("source");
		string destination = Path.Combine(m_temp, "destination");
		Find<TextBox>("txtCopyFrom").Text = source;
		Find<TextBox>("txtCopyTo").Text = destination;
		Click("btnCopy");
		AssertTree(destination);
		Assert.Equal("The folder was copied.", Status());

		File.WriteAllText(Path.Combine(source, "a.txt"), "changed");
		File.WriteAllText(Path.Combine(destination, "only.txt"), "only");
		Click("btnCopy");
		Assert.Equal("changed", File.ReadAllText(Path.Combine(destination, "a.txt")));
		Assert.True(File.Exists(Path.Combine(destination, "only.txt")));

		Find<TextBox>("txtCopyFrom").Text = Path.Combine(m_temp, "missing");
		Click("btnCopy");
		Assert.Contains("missing", Status());
	}

	[Fact]
	public void FileIOLeavesAFolderCopiedOntoItselfAndCreatesAnEmptyDestination()
	{
		string folder = MakeTree("self");
		FileIO.CopyAll(folder, folder);
		AssertTree(folder);
		Assert.Equal(2, Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Length);

		string empty = Path.Combine(m_temp, "empty");
		Directory.CreateDirectory(empty);
		FileIO.CopyAll(empty, Path.Combine(m_temp, "created"));
		Assert.True(Directory.Exists(Path.Combine(m_temp, "created")));
	}

	[Fact]
	public void DownloadExtractsTheServedArchive()
	{
		byte[] archive = File.ReadAllBytes(MakeArchive());
		string url = Serve((request, response) => {
			// A header of bytes=1234- gives a start of 1234: Substring(6) drops the bytes= prefix
			// and TrimEnd removes the dash, so only the remaining bytes are sent.
			int start = (request.Headers["Range"] == null) ? 0 : int.Parse(request.Headers["Range"].Substring(6).TrimEnd('-'));
			response.ContentLength64 = archive.Length - start;
			response.OutputStream.Write(archive, start, archive.Length - start);
		});
		Download(url);
		WaitFor(() => Status() == "The archive was extracted.");
		AssertTree(Path.Combine(m_temp, "out"));
		Assert.False(File.Exists(Path.Combine(m_temp, "download.7z")));
		Assert.Equal(100, Find<ProgressBar>("progressBar").Value);

		// A resumed download asks for the rest alone and keeps the part already saved.
		string file = Path.Combine(m_temp, "resumed.7z");
		using (FileStream part = File.Create(file)) {
			part.Write(archive, 0, archive.Length / 2);
		}
		bool done = false;
		// The last argument is the length already on disk, which the server reads back from the
		// Range header.
		new DownloadFile(m_form, url, file, null, archive.Length / 2).OnDownloadUpdate = (position, bytesRead, totalBytes, percent, speed, isComplete) => done = isComplete;
		WaitFor(() => done);
		Assert.Equal(archive, File.ReadAllBytes(file));
	}

	[Fact]
	public void DownloadErrorsAreShownAndNothingIsExtracted()
	{
		Download(Serve((request, response) => response.StatusCode = 404));
		WaitFor(() => Status() != "");
		Assert.Contains("404", Status());
		Assert.False(Directory.Exists(Path.Combine(m_temp, "out")));

		Download("");
		// Waiting for the 404 text to disappear makes sure the status being checked comes from
		// this second, empty-URL download.
		WaitFor(() => !Status().Contains("404"));
		Assert.Contains("URI", Status());
	}

	[Fact]
	public void StopOrClosingTheWindowEndsALongDownload()
	{
		int ended = 0;
		string url = Serve((request, response) => {
			// A 1 GiB length and an endless write loop keep the response open until the client
			// drops it, which makes Write throw and lets the finally count the ended response.
			response.ContentLength64 = 1 << 30;
			try {
				while (true) {
					response.OutputStream.Write(new byte[4096], 0, 4096);
					Thread.Sleep(10);
				}
			} finally {
				Interlocked.Increment(ref ended);
			}
		});
		Download(url);
		WaitFor(() => Status() != "");
		Click("btnStop");
		WaitFor(() => Status() == "Thread was being aborted.");
		WaitFor(() => ended == 1);

		Download(url);
		WaitFor(() => Status() != "Thread was being aborted.");
		// Closing the form disposes the running download, which the server should see as a second
		// ended response.
		m_form.Close();
		WaitFor(() => ended == 2);
	}

	[Fact]
	public void UnzipFileKeepsTheArchiveOrReportsAMissingArchiver()
	{
		string archive = MakeArchive();
		string errorMessage;
		Assert.True(UnzipFile.Un7ZipFile(Path.Combine(m_temp, "kept"), archive, false, out errorMessage));
		// Extraction finishes after Un7ZipFile returns, so the test waits for the status that the
		// form sets from ZipProcessExited.
		WaitFor(() => Status() == "The archive was extracted.");
		AssertTree(Path.Combine(m_temp, "kept"));
		Assert.True(File.Exists(archive));

		// ZipExe is a static setting shared by every test, so the finally restores it even when an
		// assert fails.
		Settings.Files.ZipExe = "no-such-archiver";
		try {
			Assert.False(UnzipFile.Un7ZipFile(m_temp, archive, false, out errorMessage));
			Assert.NotEmpty(errorMessage);
		} finally {
			Settings.Files.ZipExe = "7z";
		}
	}
}
