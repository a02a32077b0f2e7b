using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace SelsaRen.Comply.Shared.SqlParsingEngine
{
    /// <summary>
    /// What the parser found in one SQL text: the statement type of its first statement (as the
    /// number of TSqlStatementType), the audit category of that statement, the objects it changes
    /// or reads (schema and name) and the access list (database and schema-qualified name).
    /// </summary>
    public class SqlParsedObject
    {
        public SqlParsedObject()
        {
            ObjectNames = new List<SqlObjectName>();
            AccessList = new List<SqlObjectName>();
            Category = SqlOperationCategory.None;
        }

        public List<SqlObjectName> ObjectNames { get; set; }

        public List<SqlObjectName> AccessList { get; set; }

        public int Operation { get; set; }

        public SqlOperationCategory Category { get; set; }

        public bool ErrorParsing { get; set; }

        /// <summary>
        /// The access list as an Objects element with one Object element per entry; null when the
        /// list is empty.
        /// </summary>
        public string GetAccessListAsXml()
        {
            if (AccessList == null || AccessList.Count == 0)
            {
                return null;
            }

            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("Objects");
                foreach (var accessedObject in AccessList)
                {
                    writer.WriteStartElement("Object");
                    if (!string.IsNullOrEmpty(accessedObject.Schema))
                    {
                        writer.WriteElementString("Database", accessedObject.Schema);
                    }
                    writer.WriteElementString("Name", accessedObject.Name);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return text.ToString();
        }
    }
}
