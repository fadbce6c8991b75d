using System;
using System.IO;
using System.Net.Http;
using Rendavan.Util.Log;
using Telrevex.FileDownloader;

namespace Rendavan.FileDownloader
{
	public class GeneralDownloader
	{
		private RendavanLogger logger = RendavanLogger.Instance;

		/// <summary>
		/// Gets ServerPath over HTTP or HTTPS into LocalPath; Status is Failed on any error.
		/// </summary>
		public void Download(FileToDownloadBean file)
		{
			try
			{
				using (HttpClient client = new HttpClient())
				{
					byte[] body = client.GetByteArrayAsync(file.ServerPath).GetAwaiter().GetResult();
					File.WriteAllBytes(file.LocalPath, body);
				}
				file.Status = DownloadStatus.Completed;
			}
			catch (Exception e)
			{
				logger.Info("Download of " + file.ServerPath + " failed:" + e.Message);
				file.Status = DownloadStatus.Failed;
			}
		}
	}
}
