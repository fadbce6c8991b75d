using System.Diagnostics;

namespace Rendavan.Util.Log
{
	/// <summary>
	/// Writes each message as one line to Trace under its level, so the caller's trace listeners decide where it goes.
	/// </summary>
	public class RendavanLogger
	{
		private static readonly RendavanLogger instance = new RendavanLogger();

		private RendavanLogger()
		{
		}

		public static RendavanLogger Instance
		{
			get { return instance; }
		}

		public void Info(string message)
		{
			Trace.WriteLine(message, "INFO");
		}

		public void Fine(string message)
		{
			Trace.WriteLine(message, "FINE");
		}
	}
}
