namespace Telrevex.FileDownloader
{
	public enum DownloadStatus { Completed, Failed };

	/// <summary>
	/// A file to get from ServerPath into LocalPath, with the outcome in Status.
	/// </summary>
	public class FileToDownloadBean
	{
		private string serverPath;
		private string localPath;
		private DownloadStatus status;

		public string ServerPath
		{
			get { return serverPath; }
			set { serverPath = value; }
		}

		public string LocalPath
		{
			get { return localPath; }
			set { localPath = value; }
		}

		public DownloadStatus Status
		{
			get { return status; }
			set { status = value; }
		}
	}
}
