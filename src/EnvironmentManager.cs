using System;
using System.IO;

namespace Rendavan.Environment
{
	public class EnvironmentManager
	{
		/// <summary>
		/// The program's data folder, created when missing, ending with a directory separator.
		/// </summary>
		public static string GetAppDataFolder()
		{
			string folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Rendavan");
			Directory.CreateDirectory(folder);
			return folder + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// The folder the program runs from, ending with a directory separator.
		/// </summary>
		public static string InstallDirectory
		{
			get { return AppContext.BaseDirectory; }
		}
	}
}
