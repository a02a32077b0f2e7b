/*
 * Lets an object report its DataType tag and read or write its own data.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization
{
  internal interface ICustomSerializable
  {
    DataType ObjectType { get; }

    void LoadData(SerializationReader reader);
    void SaveData(SerializationWriter writer);
  }
}
