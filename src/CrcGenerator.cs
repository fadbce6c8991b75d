using System;
using System.IO;
using System.IO.Hashing;

namespace Telrevex.Util
{
	public class CrcGenerator
	{
		/// <summary>
		/// Whether the file's CRC-32, as 8 hex digits with the most significant first, equals crcValue.
		/// </summary>
		public static bool ValidateCrc(string fileName, string crcValue, bool ignoreCase)
		{
			string crc = Crc32.HashToUInt32(File.ReadAllBytes(fileName)).ToString("X8");
			return string.Equals(crc, crcValue, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
		}
	}
}
