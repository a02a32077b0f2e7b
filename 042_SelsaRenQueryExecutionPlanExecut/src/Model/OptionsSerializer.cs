using SelsaRen.Common.Logging;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
  /// <summary>
  /// Options serializer
  /// </summary>
  public class OptionsSerializer
  {
    /// <summary>
    /// Deserializes an object
    /// </summary>
    /// <typeparam name="T">Type to which to serialize</typeparam>
    /// <param name="xml">XML that needs to be deserialized</param>
    /// <returns>T</returns>
    public static T Deserialize<T>(string xml)
    {
      try
      {
        var serializer = new XmlSerializer(typeof(T));
        // Default reader settings prohibit DTD processing, so a document with a DOCTYPE fails and
        // yields default(T).
        var settings = new XmlReaderSettings();
        using (var textReader = new StringReader(xml))
        {
          using (var xmlReader = XmlReader.Create(textReader, settings))
          {
            return (T)serializer.Deserialize(xmlReader);
          }
        }
      }
      catch (Exception ex)
      {
        // Every failure, including malformed XML or an unexpected root element, is logged and
        // gives default(T), which is null for classes. Callers cannot tell a bad file from a
        // missing one.
        Logger.Error("Deserialize", ex);
        return default(T);
      }
    }

    /// <summary>
    /// Serializes an object
    /// </summary>
    /// <typeparam name="T">Object type</typeparam>
    /// <param name="value">Object</param>
    /// <returns>Serialized object</returns>
    public static string Serialize<T>(T value)
    {
      try
      {
        // A null value gives an empty string. Save then fails in LoadXml and returns that error.
        if (value == null)
        {
          return string.Empty;
        }

        var serializer = new XmlSerializer(typeof(T));
        var settings = new XmlWriterSettings
        {
          Encoding = new UnicodeEncoding(false, false), // no BOM in a .NET string
          Indent = false,
          OmitXmlDeclaration = false
        };

        using (var textWriter = new StringWriter())
        {
          using (var xmlWriter = XmlWriter.Create(textWriter, settings))
          {
            serializer.Serialize(xmlWriter, value);
          }
          return textWriter.ToString();
        }
      }
      catch (Exception ex)
      {
        // Unlike Deserialize, this rethrows. Save catches the exception and reports its message.
        Logger.Error("Serialize", ex.Message);
        throw;
      }
    }

    /// <summary>
    /// Loads options
    /// </summary>
    /// <typeparam name="T">Type to which to load</typeparam>
    /// <param name="filePath">File path</param>
    /// <returns>Loaded object</returns>
    public static T Load<T>(string filePath) where T : class
    {
      if (File.Exists(filePath))
      {
        try
        {
          return Deserialize<T>(File.ReadAllText(filePath));
        }
        catch (Exception ex)
        {
          Logger.Error("Error while trying to open file {0}. {1}", filePath, ex.Message);
        }
      }
      return default(T);
    }

    /// <summary>
    /// Saves options
    /// </summary>
    /// <typeparam name="T">Object type</typeparam>
    /// <param name="input">Object</param>
    /// <param name="filePath">File path</param>
    /// <returns>Error message if any</returns>
    public static string Save<T>(T input, string filePath) where T : class
    {
      string error = string.Empty;
      try
      {
        var serialized = Serialize(input);
        // Serializing and parsing happen before the file is touched, so a failure here leaves the
        // previous file in place.
        var document = new XmlDocument();
        document.LoadXml(serialized);
        var fullFileName = Path.Combine(filePath);
        var directoryName = Path.GetDirectoryName(filePath);
        // A bare file name has no directory part. In that case the file is written relative to the
        // current directory.
        if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
        {
          Directory.CreateDirectory(directoryName);
        }
        document.Save(fullFileName);
      }
      catch (Exception ex)
      {
        Logger.Error("Error saving file {0}. {1}", filePath, ex.Message);
        error = ex.Message;
      }
      return error;
    }
  }
}
