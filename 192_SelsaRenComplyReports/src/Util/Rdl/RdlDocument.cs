using System.Xml;

namespace SelsaRen.Comply.Reports.Util.Rdl
{
   /// <summary>
   /// XmlDocument whose every Load and LoadXml override rebuilds NamespaceManager, so XPath queries
   /// can use the "x" prefix for the report definition namespace right after loading.
   /// </summary>
   public class RdlDocument : XmlDocument
   {
      /// <summary>
      /// Namespace prefix used when defining the Microsoft rdl xml namepsace
      /// </summary>
      public const string RDL_NAMESPACE_PREFIX = "x";
      /// <summary>
      /// Namepace decleration used in the rdl xml namespace
      /// </summary>
      public const string RDL_NAMESPACE = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";



      public RdlDocument()
      {
         
      }

      /// <summary>
      /// Stays null until one of the Load or LoadXml overrides has run, and each later load
      /// replaces it.
      /// </summary>
      public XmlNamespaceManager NamespaceManager { get; set; }

      /// <summary>
      /// Get document as string reader because the <see cref="Microsoft.Reporting.WinForms.ReportViewer.LocalReport.LoadReportDefinition(System.IO.TextReader)"/>
      /// takes a StringReader as parameter
      /// </summary>
   
      public System.IO.StringReader GetStringReader()
      {
         // Serializes the current in-memory document, so edits made after loading are included in
         // what the viewer reads.
         return new System.IO.StringReader(StringHelper.AsString(this));
      }

      public override void Load(string filename)
      {
         // Base load runs first because the manager is built on this document's NameTable, which
         // the load fills.
         base.Load(filename);
         //Always initalize namesapce manager - if no elements change - the naespace manager should be empty anyway
         InitalizeNamespaceManager();
      }

      public override void Load(System.IO.Stream inStream)
      {
         base.Load(inStream);
         //Always initalize namesapce manager - if no elements change - the naespace manager should be empty anyway
         InitalizeNamespaceManager();
      }

      public override void Load(System.IO.TextReader txtReader)
      {
         base.Load(txtReader);
         //Always initalize namesapce manager - if no elements change - the naespace manager should be empty anyway
         InitalizeNamespaceManager();
      }

      public override void Load(XmlReader reader)
      {
         base.Load(reader);
         //Always initalize namesapce manager - if no elements change - the naespace manager should be empty anyway
         InitalizeNamespaceManager();
      }

      public override void LoadXml(string xml)
      {
         base.LoadXml(xml);
         //Always initalize namesapce manager - if no elements change - the naespace manager should be empty anyway
         InitalizeNamespaceManager();
      }

      private void InitalizeNamespaceManager()
      {
         // Each call makes a new manager, so one read before a reload keeps the previous
         // document's NameTable.
         NamespaceManager = new XmlNamespaceManager(this.NameTable);
         // Queries must use the "x" prefix even where the document declares the namespace as
         // default, since XPath has no default namespace.
         NamespaceManager.AddNamespace(RDL_NAMESPACE_PREFIX, RdlDocument.RDL_NAMESPACE);
      }
   }
}
