/*
 * Converts option objects to and from XML strings with an XmlSerializer for the type argument.
 * Serialize writes unindented XML with a declaration into a StringWriter; on failure it logs and
 * rethrows. Deserialize reads from a string, and on any failure it logs, shows the exception to
 * the user and returns default(T) instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using SelsaRen.SourceControl.SC;
using Locale = SelsaRen.Common.SourceControl.Properties.Resources;
using SelsaRen.SourceControlTool.Options.Internal;

namespace SelsaRen.SourceControlTool.Options
{
	internal class OptionsSerializer
	{
		/// <summary>
		/// Serialize object T to XML
		/// </summary>
		public static string Serialize<T>(T value)
		{
			try
			{
				// A null value yields an empty string rather than XML; passing that empty string
				// to Deserialize fails and returns default(T).
				if (value == null)
				{
					return string.Empty;
				}//if

				var serializer = new XmlSerializer(typeof(T));
				// With character checking off on both the writer and the reader, characters that
				// are invalid in XML pass through unchecked in each direction.
				var settings = new XmlWriterSettings()
				{
					Encoding = new UnicodeEncoding(false, false), // no BOM in a .NET string

					Indent = false,

					OmitXmlDeclaration = false,

					CheckCharacters = false,
				};//XmlWriterSettings

				using (var textWriter = new StringWriter())
				{
					using (var xmlWriter = XmlWriter.Create(textWriter, settings))
					{
						serializer.Serialize(xmlWriter, value);
					}//using
					return textWriter.ToString();
				}//using
			}//try
			catch (Exception x)
			{
				LogHelper.LogException("Serialize", x);
				// A bare throw keeps the original stack trace for callers.
				throw;
			}//catch
		}//Serialize
		 /// <summary>
		 /// Deserialize object T from XML
		 /// </summary>
		public static T Deserialize<T>(string xml)
		{
			try
			{
				var serializer = new XmlSerializer(typeof(T));
				var settings = new XmlReaderSettings()
				{
					CheckCharacters = false
				};//XmlReaderSettings


				using (var textReader = new StringReader(xml))
				{
					using (var xmlReader = XmlReader.Create(textReader, settings))
					{
						return (T)serializer.Deserialize(xmlReader);
					}//using
				}//using
			}//try
			catch (Exception x)
			{
				LogHelper.LogException("Deserialize", x);
				Common.SourceControl.UI.MetroMessageSC.Exception(x);
				// Callers get null for reference types and must handle it rather than catch an
				// exception.
				return default(T);
			}//catch
		}//Deserialize
	}//class
}
