using System;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Manage.Shared.Classes.Helpers
{
  /// <summary>
  /// A class to serialize a object to a string and deserialize the string to an object
  /// </summary>
  public class ManageToJobSerialize
  {
    /// <summary>
    /// Serialize the passed in object param
    /// </summary>
    /// <param name="toSerialize">the object to serialize</param>
    /// <returns>a string which is a xml representation of the passed in object</returns>
    public static string SerializeObject(Object toSerialize)
    {
      // The serializer is built from the runtime type, so toSerialize must not be null and must be
      // XML-serializable.
      XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());

      using (StringWriter textWriter = new StringWriter())
      {
        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
        // An empty prefix and namespace suppress the default xsi and xsd declarations on the root
        // element.
        ns.Add("", "");
        xmlSerializer.Serialize(textWriter, toSerialize, ns);
        return textWriter.ToString();
      }
    }

    /// <summary>
    /// Deserialize the string (xml) to an object
    /// </summary>
    /// <typeparam name="T">the type of class of the object</typeparam>
    /// <param name="toDeserialize">the string xml string to deserialize</param>
    /// <returns>an object of class T</returns>
    public static T DeserializeObject<T>(string toDeserialize)
    {
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

      using (StringReader textReader = new StringReader(toDeserialize))
      {
        // Throws InvalidOperationException if the XML does not match T.
        return (T)xmlSerializer.Deserialize(textReader);
      }
    }
   
  }
}
