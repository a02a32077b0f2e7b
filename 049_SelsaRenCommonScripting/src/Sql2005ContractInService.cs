/*
 * Represents one contract entry of a service as a column-like object. When a Contract object is
 * attached, its name, id and formatter take precedence over the values held here. Otherwise the
 * values set directly or read from XML are used. ToXml and FromXml round-trip only ColumnId and
 * Name, and by default write them under an element named IndexColumn.
 */
namespace SelsaRen.Common.Scripting
{
   using System.Xml;

   public class Sql2005ContractInService : ITopObjectColumn, IXmlSerializable
   {
      #region Internal fields

      internal Sql2005ContractInService() { }

      #endregion

      #region Properties

      private Sql2005Contract contract = null;
      public Sql2005Contract Contract
      {
         get
         {
            return this.contract;
         }
         set
         {
            this.contract = value;
         }
      }

      [XmlSerializable]
      private string contractName = null;
      /// <summary>
      /// The setter is ignored while a Contract is attached, and the getter returns empty rather
      /// than null when nothing is known.
      /// </summary>
      public string ContractName
      {
         get
         {
            if (this.Contract != null)
               return this.Contract.Name;
            return this.contractName ?? string.Empty;
         }
         set
         {
            if (this.Contract == null)
               this.contractName = value;
         }
      }

      private string name = string.Empty;
      public string Name
      {
         get
         {
            // Name defers to ContractName whenever that is non-empty, so the name field is reached
            // only when there is neither a contract nor a contract name.
            if (!string.IsNullOrEmpty(this.ContractName))
               return this.ContractName;
            return this.name;
         }
         set
         {
            this.name = value;
         }
      }

      public string XmlElementName
      {
         get
         {
            return "IndexColumn";
         }
      }

      public void ToXml(XmlWriter xmlWriter)
      {
         this.ToXml(xmlWriter, this.XmlElementName);
      }

      public void ToXml(XmlWriter xmlWriter, string xmlElementName)
      {
         xmlWriter.WriteStartElement(xmlElementName);
         xmlWriter.WriteAttributeString("ColumnId", this.ColumnId.ToString());
         xmlWriter.WriteAttributeString("Name", this.Name);
         xmlWriter.WriteEndElement();
      }

      public void FromXml(XmlReader xmlReader)
      {
         // int.Parse throws if the ColumnId attribute is missing or not a number. The read name
         // lands in the name field, yet the getter still prefers ContractName.
         this.ColumnId = int.Parse(xmlReader.GetAttribute("ColumnId"));
         this.Name = xmlReader.GetAttribute("Name");
         // Advances the reader one node past the element that was just read.
         xmlReader.Read();
      }

      #endregion

      #region Implementation of ISqlSubObject

      public string Definition
      {
         get
         {
            // Uses the contract's formatter when a contract is attached, otherwise the one set
            // directly; one of the two must be present.
            return this.Formater.SquareQuoted(this.Name);
         }
      }

      private IScriptFormatProvider formater = null;

      public IScriptFormatProvider Formater
      {
         get
         {
            if (this.Contract != null)
               return this.Contract.Formater;
            return this.formater;
         }
         set
         {
            this.formater = value;
         }
      }

      #endregion

      #region Implementation of ISqlColumn

      private int columnId = -1;

      [XmlSerializable]
      public int ColumnId
      {
         get
         {
            // While a contract is attached, its Id is returned and the stored value, which
            // defaults to -1, is ignored.
            if (this.Contract != null)
               return this.Contract.Id;
            return this.columnId;
         }
         set
         {
            this.columnId = value;
         }
      }

      #endregion
   }
}
