using System;
using System.Collections;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using Rendavan.Util.Log;
using Telrevex.Util;

namespace Rendavan.Util
{

    /// <summary>
    /// A Serialize and Deserialize class using the .NET XmlSerializer class under the hood to convert POCOs to and from strings. 
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Converts an XML string representation of a class to an instance of the class.
        /// </summary>
        /// <typeparam name="T">The type to convert the XML string to.</typeparam>
        /// <param name="xml">The XML string.</param>
        /// <returns>An instance of T.</returns>
        public static T Deserialize<T>(string xml)
        {
            return XmlStringSerializer.Deserialize<T>(xml);
        }

        /// <summary>
        /// Converts an instance of a class to an xml representation of the class.
        /// </summary>
        /// <typeparam name="T">The type of the class to convert to xml string.</typeparam>
        /// <param name="instance">The instance to convert.</param>
        /// <returns>An xml representation of the class.</returns>
        public static string Serialize<T>(T instance)
        {
            return XmlStringSerializer.Serialize<T>(instance);
        }
    }

    /// <summary>
    /// Provides methods serialize and deserialize strings representing xml to and from POCOs
    /// </summary>
    internal static class XmlStringSerializer
    {
        /// <summary>
        /// Converts an XML string representation of a class to an instance of the class.
        /// </summary>
        /// <typeparam name="T">The type to convert the XML string to.</typeparam>
        /// <param name="xml">The XML string.</param>
        /// <returns>An instance of T.</returns>
        public static T Deserialize<T>(string xml)
        {
            T returnObject = default(T);

            // DTDs are skipped and no external resources are resolved while reading the XML.
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings()
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null,
                CheckCharacters = false,
                IgnoreWhitespace = true,
            };


            using (StringReader stringReader = new StringReader(xml))
            {
                using (XmlReader xmlReader = XmlReader.Create(stringReader, xmlReaderSettings))
                {
                    System.Xml.Serialization.XmlSerializer xmlSerializer
                        = new System.Xml.Serialization.XmlSerializer(typeof(T));

                    returnObject = (T)xmlSerializer.Deserialize(xmlReader);
                }
            }

            return returnObject;
        }

        /// <summary>
        /// Converts an instance of a class to an xml representation of the class.
        /// </summary>
        /// <typeparam name="T">The type of the class to convert to xml string.</typeparam>
        /// <param name="instance">The instance to convert.</param>
        /// <returns>An xml representation of the class.</returns>
        internal static string Serialize<T>(T instance)
        {
            string returnValue = null;

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
            {
                Indent = true,
                OmitXmlDeclaration = false,
                NewLineHandling = NewLineHandling.Entitize,
                Encoding = new UTF8Encoding(false, false),
            };

            using (StringWriter stringWriter = new StringWriter())
            {
                System.Xml.Serialization.XmlSerializer xmlSerializer
                    = new System.Xml.Serialization.XmlSerializer(typeof(T));

                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, xmlWriterSettings))
                {
                    xmlSerializer.Serialize(xmlWriter, instance);
                }

                // A StringWriter reports UTF-16, so the declaration says utf-16 whatever Encoding
                // is set above.
                returnValue = stringWriter.ToString();
            }

            return returnValue;

        }
    }

	public class StringUtil
	{
        /// <summary>
        /// Returns the prefix holding the first limits non-whitespace characters; whitespace is
        /// copied but not counted, and a limit of 0 or less still keeps the first character.
        /// </summary>
        public static string GetSubString(string src, int limits)
		{
			StringBuilder sb = new StringBuilder();

			int count = 0;
			char[] ch = src.ToCharArray();
			foreach(char c in ch)
			{
				sb.Append(c);
				if(!char.IsWhiteSpace(c))
				{
					count++;
				}

				if(count >= limits)
				{
					break;
				}
			}
			
			return sb.ToString();
		}

		public static bool IsNumeric(char c)
		{
			if(c >= '0' && c <= '9')
			{
				return true;
			}	
			return false;		
		}

		/// <summary>
		/// An empty string counts as numeric.
		/// </summary>
		public static bool IsNumeric(string s)
		{
			for(int i=0;i<s.Length ; i++)
			{
				if(IsNumeric(s[i]) == false)
				{
					return false;
				}
			}

			return true;
		}

		public static bool IsAlphabetic(char c)
		{
			if((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
			{
				return true;
			}	
			return false;		
		}

		public static bool IsAlphabetic(string s)
		{
			for(int i=0;i<s.Length;i++)
			{
				if(IsAlphabetic(s[i]) == false)
				{
					return false;
				}
			}

			return true;
		}

		public static bool IsAlphaNumeric(char c)
		{
			return IsNumeric(c) || IsAlphabetic(c);
		}

		private static Int32 FormatReturnCode(Int64 rc)
		{
			if(rc > 0)
			{
				return 1;
			}
			else if(rc < 0)
			{
				return -1;
			}
			
			return 0;
		}

		/// <summary>
		/// Cuts into pieces of length, the last one holding the rest: "12345" with length 2 gives
		/// "12", "34", "5".
		/// </summary>
		private static string[] SplitString(string src,Int32 length)
		{
			ArrayList list = new ArrayList();

			int i=0;
			for(i=0;(i+length)<src.Length;i+=length)
			{
				list.Add(src.Substring(i,length));
			}

			list.Add(src.Substring(i,src.Length-i));

			return list.ToArray(typeof(string)) as string[];
		}

		/// <summary>
		/// Compares digit strings of any length; both inputs must be digits only, or Int64.Parse
		/// throws.
		/// </summary>
		public static Int32 CompareAsNumeric(string a,string b)
		{
			Int32 chunk = 9;

			a = a.TrimStart(new char[]{'0'});
			if(a == "")
			{
				a = "0";
			}
			
			b = b.TrimStart(new char[]{'0'});
			if(b == "")
			{
				b = "0";
			}
			
			// With leading zeros removed, the longer string is the larger number, so "0010" vs "9"
			// returns 1.
			if(a.Length != b.Length)
			{
				return FormatReturnCode(a.Length - b.Length);
			}

			// Nine digits always fit in Int64, so short strings are compared directly; longer
			// equal-length strings are compared chunk by chunk from the left.
			if(a.Length <= chunk)
			{
				return FormatReturnCode(Int64.Parse(a) - Int64.Parse(b));
			}
			else
			{
				string[] la = SplitString(a,chunk);
				string[] lb = SplitString(b,chunk);

				for(int i=0;i<la.Length;i++)
				{
					Int32 ret = CompareAsNumeric(la[i],lb[i]);
					if(ret != 0)
					{
						return ret;
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// Returns false when the file is missing or the check throws.
		/// </summary>
		public static bool CheckFileCRC(String fileName, String crcValue)
		{
			bool result = false;
			try
			{
				if (System.IO.File.Exists(fileName))
				{

					return Telrevex.Util.CrcGenerator.ValidateCrc(fileName, crcValue, true);
				}
			}
			catch (Exception) { }
			return result;
		}
	}
}
