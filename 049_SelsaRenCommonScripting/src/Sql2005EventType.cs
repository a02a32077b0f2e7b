/*
 * Holds one event type entry, with its name, a column id and first/last flags, as a column-like
 * member. Definition is just the name, and the formatter is only stored. ToXml writes ColumnId,
 * Name, IsFirst and IsLast as attributes using invariant culture, and FromXml reads them back. A
 * flag keeps its current value when its attribute is missing or empty.
 */
namespace SelsaRen.Common.Scripting
{
   using System.Xml;
   using System.Globalization;

   public class Sql2005EventType : ITopObjectColumn, IXmlSerializable
   {
      #region Properties
      private int m_columnId = 0;
      private IScriptFormatProvider m_formater = null;
      private string m_name = string.Empty;
      private bool m_eventIsFirst = false;
      private bool m_eventIsLast = false;
      #endregion

      #region Internal fields

      internal Sql2005EventType() { }

      #endregion

      #region Properties

      [XmlSerializable]
      public string Name
      {
         get
         {
            return this.m_name;
         }
         set
         {
            this.m_name = value;
         }
      }

      public string XmlElementName
      {
         get
         {
            return "EventType";
         }
      }
      #endregion

      #region Implementation of ISqlSubObject

      public string Definition
      {
         get 
         {
            return this.Name;
         }
      }

      public IScriptFormatProvider Formater
      {
         get
         {
            return this.m_formater;
         }
         set
         {
            this.m_formater = value;
         }
      }

      #endregion

      #region Implementation of ISqlColumn

      [XmlSerializable]
      public int ColumnId
      {
         get
         {
            return this.m_columnId;
         }
         set
         {
            this.m_columnId = value;
         }
      }

      /// <summary>
      /// The flags are not marked XmlSerializable and reach XML only through the explicit IsFirst
      /// and IsLast attributes.
      /// </summary>
      public bool EventIsFirst
      {
         get
         {
            return this.m_eventIsFirst;
         }
         set
         {
            this.m_eventIsFirst = value;
         }
      }

      public bool EventIsLast
      {
         get
         {
            return this.m_eventIsLast;
         }
         set
         {
            this.m_eventIsLast = value;
         }
      }

      #endregion

      #region IXmlSerializeable
      public void ToXml(XmlWriter xmlWriter)
      {
         this.ToXml(xmlWriter, this.XmlElementName);
      }

      public void ToXml(XmlWriter xmlWriter, string xmlElementName)
      {
         xmlWriter.WriteStartElement(xmlElementName);
         // Invariant culture on both sides keeps the number text identical regardless of machine
         // settings.
         xmlWriter.WriteAttributeString("ColumnId", this.ColumnId.ToString(CultureInfo.InvariantCulture));
         xmlWriter.WriteAttributeString("Name", this.Name);
         // bool.ToString gives True or False, which bool.Parse in FromXml accepts.
         xmlWriter.WriteAttributeString("IsFirst", this.m_eventIsFirst.ToString(CultureInfo.InvariantCulture));
         xmlWriter.WriteAttributeString("IsLast", this.m_eventIsLast.ToString(CultureInfo.InvariantCulture));
         xmlWriter.WriteEndElement();
      }

      public void FromXml(XmlReader xmlReader)
      {
         // A missing or non-numeric ColumnId attribute makes int.Parse throw, so that attribute is
         // required.
         this.ColumnId = int.Parse(xmlReader.GetAttribute("ColumnId"), CultureInfo.InvariantCulture);
         this.Name = xmlReader.GetAttribute("Name");
         string val = xmlReader.GetAttribute("IsFirst");
         // A flag attribute that is missing or empty leaves the flag as it was (false by default),
         // while any other text that is not a boolean makes bool.Parse throw.
         if (!string.IsNullOrEmpty(val))
            this.EventIsFirst = bool.Parse(val);
         val = xmlReader.GetAttribute("IsLast");
         if (!string.IsNullOrEmpty(val))
            this.EventIsLast = bool.Parse(val);
         // Moves the reader one node past the element that was just read.
         xmlReader.Read();
      }

      #endregion
   }
}
