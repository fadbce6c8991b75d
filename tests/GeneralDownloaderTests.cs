/*
 * Checks that Download writes the served body and marks success, and that a refused connection
 * marks failure instead of throwing.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Rendavan.FileDownloader;
using Telrevex.FileDownloader;
using Xunit;

public class GeneralDownloaderTests
{
	private static int FreePort()
	{
		// Port 0 lets the system pick a free loopback port, which is then released for the test to
		// use.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	[Fact]
	public async Task DownloadWritesBody()
	{
		string prefix = "http://127.0.0.1:" + FreePort() + "/";
		using HttpListener listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		// Serves exactly one request on a worker thread. Closing the response ends the body, so
		// the client's read completes.
		Task serve = Task.Run(() =>
		{
			HttpListenerContext context = listener.GetContext();
			context.Response.OutputStream.Write(new byte[] { 1, 2, 3 });
			context.Response.Close();
		});
		FileToDownloadBean file = new FileToDownloadBean { ServerPath = prefix + "file.xml", LocalPath = Path.GetTempFileName() };

		new GeneralDownloader().Download(file);
		// Awaiting the server task surfaces any exception it threw.
		await serve;

		Assert.Equal(DownloadStatus.Completed, file.Status);
		Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(file.LocalPath));
		File.Delete(file.LocalPath);
	}

	[Fact]
	public void DownloadFromClosedPortFails()
	{
		// Nothing listens on the released port, so the connection is refused. The temp file still
		// exists and is removed afterwards.
		FileToDownloadBean file = new FileToDownloadBean { ServerPath = "http://127.0.0.1:" + FreePort() + "/", LocalPath = Path.GetTempFileName() };

		new GeneralDownloader().Download(file);

		Assert.Equal(DownloadStatus.Failed, file.Status);
		File.Delete(file.LocalPath);
	}
}
