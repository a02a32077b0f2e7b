global using XmlSerializable = SelsaRen.Common.Scripting.XmlSerializableAttributeAttribute;
