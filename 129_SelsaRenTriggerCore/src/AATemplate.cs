/*
 * Loads an XML template document from an embedded resource, a string or a file. It caches
 * references to its header elements and CDATA text nodes, and exposes each one as a string
 * property that reads from and writes into the live document. ProcessXML must run after every
 * load. It re-resolves all cached nodes, creates empty CDATA-wrapped elements for the filter and
 * DDL auditing sections that are missing, and copies the include file names into the TriggerInfo
 * include list held in audit. Saving runs the other way: the include list is written back into the
 * includes element, the header name is checked, and the document is serialized with indentation
 * and written as UTF-16.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using SelsaRen.Trigger.Utility;

namespace SelsaRen.Trigger.Core
{
  public class AATemplate
  {
    //private fields

    private XmlCDataSection deleteApexAuditArchText;
    /// <summary>
    /// Each CDATA field points at a text node inside xmlDoc, so a property setter edits the
    /// document directly and Save writes the change out. ProcessXML reassigns every one of these
    /// fields after each load; a field stays null when its XPath finds no node.
    /// </summary>
    private XmlCDataSection deleteApexAuditArchTextAzure;
    private XmlCDataSection deleteDataProceduresText;
    /// <summary>
    /// Set only by LoadFile and Save(string). It stays null after construction, because NewFile
    /// does not touch it, so Save() with no argument needs one of those two calls first to have a
    /// target.
    /// </summary>
    private string fileName;
    private XmlElement header;
    private XmlElement headerAuthor;
    private XmlElement headerDesc;
    private XmlElement headerLegal;
    private XmlElement headerName;
    private XmlElement includes;
    /// <summary>
    /// Becomes true at the end of a successful ProcessXML and after a successful Save; nothing in
    /// this class sets it back to false, so a later failed load leaves it true.
    /// </summary>
    private bool isLoaded;
    private XmlElement rootElement;
    private XmlCDataSection scriptAnalyzeText;
    private XmlCDataSection scriptAnalyzeTextAzure;
    private XmlCDataSection scriptDDLAuditingText;
    private XmlCDataSection scriptDDLAuditReportingText;
    private XmlCDataSection scriptDDLReportText;
    private XmlCDataSection scriptDDLText;
    private XmlCDataSection scriptDDLTextAzure;
    /// <summary>
    /// Backs the ScriptDDLReportTextAzure property and is resolved from the DDLAzureReport element.
    /// </summary>
    private XmlCDataSection scriptDDLTextAzureReport;
    private XmlCDataSection scriptReportingAggFilterApplication;
    private XmlCDataSection scriptReportingAggFilterComputer;
    private XmlCDataSection scriptReportingAggFilterDatabase;
    private XmlCDataSection scriptReportingAggFilterTable;
    private XmlCDataSection scriptReportingAggFilterUser;
    private XmlCDataSection scriptReportingAggregateText;
    private XmlCDataSection scriptReportingAggregateTextAzure;
    private XmlCDataSection scriptReportingDdlFilterApplication;
    private XmlCDataSection scriptReportingDdlFilterComputer;
    private XmlCDataSection scriptReportingDdlFilterDatabase;
    private XmlCDataSection scriptReportingDdlFilterSchema;
    private XmlCDataSection scriptReportingDdlFilterUser;
    private XmlCDataSection scriptReportingDdlText;
    private XmlCDataSection scriptReportingDdlTextAzure;
    private XmlCDataSection scriptReportingStandardText;
    private XmlCDataSection scriptReportingStandardTextAzure;
    private XmlCDataSection scriptReportingStdFilterApplication;
    private XmlCDataSection scriptReportingStdFilterComputer;
    private XmlCDataSection scriptReportingStdFilterDatabase;
    private XmlCDataSection scriptReportingStdFilterField;
    private XmlCDataSection scriptReportingStdFilterSchema;
    private XmlCDataSection scriptReportingStdFilterTable;
    private XmlCDataSection scriptReportingStdFilterUser;
    private XmlCDataSection scriptUndoFilterApplication;
    private XmlCDataSection scriptUndoFilterComputer;
    private XmlCDataSection scriptUndoFilterTable;
    private XmlCDataSection scriptUndoFilterUser;
    private XmlCDataSection scriptViewsText;
    private XmlCDataSection templateText;
    private XmlCDataSection undoSPsText;

    private const string FileNotFound = "The file specified was not a valid template.";
    /// <summary>
    /// Captures whatever TriggerInfo.Audit returns when this object is built. The include list
    /// lives there, not in this class, so IncludeCount, GetInclude, ResetIncludes and
    /// UpdateIncludes all read or replace that shared list.
    /// </summary>
    private readonly TriggerInfo audit = TriggerInfo.Audit;

    /// <summary>
    /// One document is reused across loads; LoadXml replaces its contents, which is why every
    /// cached node field must be re-resolved by ProcessXML afterwards.
    /// </summary>
    private readonly XmlDocument xmlDoc = new XmlDocument();

    /// <summary>
    /// Loading the embedded default template here means every property has a backing node straight
    /// after construction, before any file is opened.
    /// </summary>
    public AATemplate()
    {
      NewFile();
    }

    /// <summary>
    /// Every text property follows this pattern. The getter goes through NodeText and returns an
    /// empty string when ProcessXML found no node. The setter assigns InnerText on the cached node,
    /// which replaces its character data, and it throws NullReferenceException when the node is
    /// null.
    /// </summary>
    public string DeleteApexAuditArchText
    {
      get => NodeText(deleteApexAuditArchText);
      set => deleteApexAuditArchText.InnerText = value;
    }

    public string DeleteApexAuditArchTextAzure
    {
      get => NodeText(deleteApexAuditArchTextAzure);
      set => deleteApexAuditArchTextAzure.InnerText = value;
    }

    public string DeleteDataProceduresText
    {
      get => NodeText(deleteDataProceduresText);
      set => deleteDataProceduresText.InnerText = value;
    }

    /// <summary>
    /// Header properties are backed by elements rather than CDATA nodes. Setting InnerText replaces
    /// all child content with a single text node, and the XML writer escapes that text when it is
    /// saved.
    /// </summary>
    public string HeaderAuthor
    {
      get => NodeText(headerAuthor);
      set => headerAuthor.InnerText = value;
    }

    public string HeaderDesc
    {
      get => NodeText(headerDesc);
      set => headerDesc.InnerText = value;
    }

    public string HeaderLegal
    {
      get => NodeText(headerLegal);
      set => headerLegal.InnerText = value;
    }

    public string HeaderName
    {
      get => NodeText(headerName);
      set => headerName.InnerText = value;
    }

    /// <summary>
    /// Counts the shared audit list rather than the XML includes element, so it reflects entries
    /// added since the last load even before UpdateIncludes writes them back.
    /// </summary>
    public int IncludeCount => audit.Includes.Count;

    public bool IsLoaded => isLoaded;

    /// <summary>
    /// The filter properties from here on, and the DDL auditing ones, are backed by nodes that
    /// ProcessXML creates when they are absent. After ProcessXML returns true their setters do not
    /// meet a null node.
    /// </summary>
    public string ReportingAggFilterApplication
    {
      get => NodeText(scriptReportingAggFilterApplication);
      set => scriptReportingAggFilterApplication.InnerText = value;
    }

    public string ReportingAggFilterComputer
    {
      get => NodeText(scriptReportingAggFilterComputer);
      set => scriptReportingAggFilterComputer.InnerText = value;
    }

    public string ReportingAggFilterDatabase
    {
      get => NodeText(scriptReportingAggFilterDatabase);
      set => scriptReportingAggFilterDatabase.InnerText = value;
    }

    public string ReportingAggFilterTable
    {
      get => NodeText(scriptReportingAggFilterTable);
      set => scriptReportingAggFilterTable.InnerText = value;
    }

    public string ReportingAggFilterUser
    {
      get => NodeText(scriptReportingAggFilterUser);
      set => scriptReportingAggFilterUser.InnerText = value;
    }

    public string ReportingDdlFilterApplication
    {
      get => NodeText(scriptReportingDdlFilterApplication);
      set => scriptReportingDdlFilterApplication.InnerText = value;
    }

    public string ReportingDdlFilterComputer
    {
      get => NodeText(scriptReportingDdlFilterComputer);
      set => scriptReportingDdlFilterComputer.InnerText = value;
    }

    public string ReportingDdlFilterDatabase
    {
      get => NodeText(scriptReportingDdlFilterDatabase);
      set => scriptReportingDdlFilterDatabase.InnerText = value;
    }

    public string ReportingDdlFilterSchema
    {
      get => NodeText(scriptReportingDdlFilterSchema);
      set => scriptReportingDdlFilterSchema.InnerText = value;
    }

    public string ReportingDdlFilterUser
    {
      get => NodeText(scriptReportingDdlFilterUser);
      set => scriptReportingDdlFilterUser.InnerText = value;
    }

    public string ReportingStdFilterApplication
    {
      get => NodeText(scriptReportingStdFilterApplication);
      set => scriptReportingStdFilterApplication.InnerText = value;
    }

    public string ReportingStdFilterComputer
    {
      get => NodeText(scriptReportingStdFilterComputer);
      set => scriptReportingStdFilterComputer.InnerText = value;
    }

    public string ReportingStdFilterDatabase
    {
      get => NodeText(scriptReportingStdFilterDatabase);
      set => scriptReportingStdFilterDatabase.InnerText = value;
    }

    public string ReportingStdFilterField
    {
      get => NodeText(scriptReportingStdFilterField);
      set => scriptReportingStdFilterField.InnerText = value;
    }

    public string ReportingStdFilterSchema
    {
      get => NodeText(scriptReportingStdFilterSchema);
      set => scriptReportingStdFilterSchema.InnerText = value;
    }

    public string ReportingStdFilterTable
    {
      get => NodeText(scriptReportingStdFilterTable);
      set => scriptReportingStdFilterTable.InnerText = value;
    }

    public string ReportingStdFilterUser
    {
      get => NodeText(scriptReportingStdFilterUser);
      set => scriptReportingStdFilterUser.InnerText = value;
    }

    /// <summary>
    /// The backing node may come from either an Analyze or an analyze element; see ProcessXML.
    /// </summary>
    public string ScriptAnalyzeText
    {
      get => NodeText(scriptAnalyzeText);
      set => scriptAnalyzeText.InnerText = value;
    }

    public string ScriptAnalyzeTextAzure
    {
      get => NodeText(scriptAnalyzeTextAzure);
      set => scriptAnalyzeTextAzure.InnerText = value;
    }

    public string ScriptDDLAuditingText
    {
      get => NodeText(scriptDDLAuditingText);
      set => scriptDDLAuditingText.InnerText = value;
    }

    public string ScriptDDLAuditReportingText
    {
      get => NodeText(scriptDDLAuditReportingText);
      set => scriptDDLAuditReportingText.InnerText = value;
    }

    public string ScriptDDLReportText
    {
      get => NodeText(scriptDDLReportText);
      set => scriptDDLReportText.InnerText = value;
    }

    /// <summary>
    /// Note the field name order: this property reads and writes scriptDDLTextAzureReport, the
    /// DDLAzureReport text node.
    /// </summary>
    public string ScriptDDLReportTextAzure
    {
      get => NodeText(scriptDDLTextAzureReport);
      set => scriptDDLTextAzureReport.InnerText = value;
    }

    public string ScriptDDLText
    {
      get => NodeText(scriptDDLText);
      set => scriptDDLText.InnerText = value;
    }

    public string ScriptDDLTextAzure
    {
      get => NodeText(scriptDDLTextAzure);
      set => scriptDDLTextAzure.InnerText = value;
    }

    public string ScriptReportingAggregateText
    {
      get => NodeText(scriptReportingAggregateText);
      set => scriptReportingAggregateText.InnerText = value;
    }

    public string ScriptReportingAggregateTextAzure
    {
      get => NodeText(scriptReportingAggregateTextAzure);
      set => scriptReportingAggregateTextAzure.InnerText = value;
    }

    public string ScriptReportingStandardText
    {
      get => NodeText(scriptReportingStandardText);
      set => scriptReportingStandardText.InnerText = value;
    }

    public string ScriptReportingStandardTextAzure
    {
      get => NodeText(scriptReportingStandardTextAzure);
      set => scriptReportingStandardTextAzure.InnerText = value;
    }

    public string ScriptViewsText
    {
      get => NodeText(scriptViewsText);
      set => scriptViewsText.InnerText = value;
    }

    public string TemplateText
    {
      get => NodeText(templateText);
      set => templateText.InnerText = value;
    }

    public string UndoFilterApplication
    {
      get => NodeText(scriptUndoFilterApplication);
      set => scriptUndoFilterApplication.InnerText = value;
    }

    public string UndoFilterComputer
    {
      get => NodeText(scriptUndoFilterComputer);
      set => scriptUndoFilterComputer.InnerText = value;
    }

    public string UndoFilterTable
    {
      get => NodeText(scriptUndoFilterTable);
      set => scriptUndoFilterTable.InnerText = value;
    }

    public string UndoFilterUser
    {
      get => NodeText(scriptUndoFilterUser);
      set => scriptUndoFilterUser.InnerText = value;
    }

    public string UndoSPsText
    {
      get => NodeText(undoSPsText);
      set => undoSPsText.InnerText = value;
    }

    /// <summary>
    /// Indexes the shared StringCollection; an index outside 0 to IncludeCount - 1 makes the
    /// collection throw ArgumentOutOfRangeException.
    /// </summary>
    public string GetInclude(int Index) => audit.Includes[Index];

    /// <summary>
    /// LoadXml throws XmlException on malformed text and that exception reaches the caller here.
    /// Once LoadXml succeeds, the previous document is gone even if ProcessXML then returns false,
    /// leaving some node fields pointing into the new document and others null.
    /// </summary>
    public bool Load(string XML)
    {
      xmlDoc.LoadXml(XML);
      return ProcessXML();
    }

    /// <summary>
    /// Any exception turns into false: a missing or unreadable file, malformed XML, or a failure
    /// inside ProcessXML such as a missing includes element or a text node that is not CDATA.
    /// </summary>
    public bool LoadFile(string fileName)
    {
      try
      {
        var xmlText = File.ReadAllText(fileName);
        var ret = Load(xmlText);
        // Recorded whenever Load returns without throwing, so the path is kept even when
        // ProcessXML reported false.
        this.fileName = fileName;
        return ret;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Reads the template embedded in this assembly. If that resource name is not present,
    /// GetManifestResourceStream returns null and the StreamReader constructor throws. The result
    /// of Load is ignored and fileName keeps its previous value.
    /// </summary>
    public void NewFile()
    {
      var streamReader
        = new StreamReader(Assembly.GetExecutingAssembly()
          .GetManifestResourceStream("SelsaRen.Trigger.Core.XML.TriggerStandardTemplate.xml"));
      var xmlText = streamReader.ReadToEnd();
      Load(xmlText);
    }

    /// <summary>
    /// Runs in three stages. First come optional sections, cast straight from SelectSingleNode and
    /// left null when absent. Next come sections that are created when missing, and last the
    /// includes list. Each cast assumes the matched text() node is CDATA; plain text content there
    /// makes the cast throw InvalidCastException. An empty element such as &lt;DDL/&gt; has no
    /// text() child, so its field becomes null.
    /// </summary>
    public bool ProcessXML()
    {
      rootElement
        = (XmlElement) xmlDoc.SelectSingleNode(
          "//template");

      header = (XmlElement) xmlDoc.SelectSingleNode("//header");
      headerName = (XmlElement) xmlDoc.SelectSingleNode("//header/name");
      headerDesc = (XmlElement) xmlDoc.SelectSingleNode("//header/description");

      headerAuthor = (XmlElement) xmlDoc.SelectSingleNode("//header/author");

      headerLegal = (XmlElement) xmlDoc.SelectSingleNode("//header/legal");

      templateText
        = (XmlCDataSection) xmlDoc.SelectSingleNode(
          "//templatecode/text()");

      scriptAnalyzeTextAzure
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//AnalyzeAzure/text()");

      scriptDDLTextAzure
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DDLAzure/text()");

      scriptDDLTextAzureReport
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DDLAzureReport/text()");

      scriptReportingAggregateTextAzure
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//ReportingSPAggregateAzure/text()");

      deleteApexAuditArchTextAzure
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DeleteAAarchitectureAzure/text()");

      scriptReportingStandardTextAzure
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//ReportingSPStandardAzure/text()");

      scriptReportingDdlTextAzure
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//ReportingSPDdlAzure/text()");
      // XPath names are case-sensitive, so the capitalised Analyze element is tried first and the
      // lowercase analyze element only when the first yields nothing.
      scriptAnalyzeText
        = (XmlCDataSection) xmlDoc.SelectSingleNode(
                            "//Analyze/text()")
          ?? (XmlCDataSection) xmlDoc.SelectSingleNode(
            "//analyze/text()");

      scriptDDLText
        = (XmlCDataSection) xmlDoc.SelectSingleNode(
          "//DDL/text()");

      scriptDDLReportText
        = (XmlCDataSection) xmlDoc.SelectSingleNode(
          "//DDLReport/text()");

      scriptReportingAggregateText
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//ReportingSPAggregate/text()");

      deleteApexAuditArchText
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DeleteAAarchitecture/text()");

      scriptReportingStandardText
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//ReportingSPStandard/text()");

      scriptReportingDdlText
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DDLReport/text()");

      undoSPsText
        = (XmlCDataSection) xmlDoc.SelectSingleNode(
          "//UndoSPs/text()");

      scriptViewsText = (XmlCDataSection) xmlDoc.SelectSingleNode(
        "//Views/text()");

      deleteDataProceduresText
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DeleteDataSP/text()");

      //DDL Auditing Script.
      scriptDDLAuditingText = (XmlCDataSection)xmlDoc.SelectSingleNode(
        "//DDLAuditing/text()");
      // Pattern repeated for each required section below. A missing text node causes a new element
      // holding an empty CDATA section to be appended as the last child of the document element.
      // The XPath is then run again, and the whole method returns false if the node still cannot
      // be found. A template with an empty <DDLAuditing/> also takes this path and gains a second
      // DDLAuditing element, whose CDATA node is the one selected.
      if (scriptDDLAuditingText == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("DDLAuditing");
        root.InnerXml = "<![CDATA[]]>";
        // DocumentElement is the actual root of whatever was loaded, not necessarily the template
        // element found above; because the reselect uses //, the position of the new element does
        // not matter.
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptDDLAuditingText = (XmlCDataSection)xmlDoc.SelectSingleNode(
          "//DDLAuditing/text()");
        if (scriptDDLAuditingText == null)
        {
          // Returning here skips ResetIncludes and leaves isLoaded unchanged.
          return false;
        }
      }

      //DDL Auditing Report.
      scriptDDLAuditReportingText = (XmlCDataSection)xmlDoc.SelectSingleNode("//DDLAuditReporting/text()");
      if (scriptDDLAuditReportingText == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("DDLAuditReporting");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptDDLAuditReportingText = (XmlCDataSection)xmlDoc.SelectSingleNode("//DDLAuditReporting/text()");
        if (scriptDDLAuditReportingText == null)
        {
          return false;
        }
      }

      // Aggregate filters.
      scriptReportingAggFilterApplication
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//AggFilterApplication/text()");
      if (scriptReportingAggFilterApplication == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("AggFilterApplication");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingAggFilterApplication
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//AggFilterApplication/text()");
        if (scriptReportingAggFilterApplication == null)
        {
          return false;
        }
      }

      scriptReportingDdlFilterApplication
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DdlFilterApplication/text()");
      if (scriptReportingDdlFilterApplication == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("DdlFilterApplication");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingDdlFilterApplication
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//DdlFilterApplication/text()");
        if (scriptReportingDdlFilterApplication == null)
        {
          return false;
        }
      }

      scriptReportingAggFilterComputer
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//AggFilterComputer/text()");
      if (scriptReportingAggFilterComputer == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("AggFilterComputer");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingAggFilterComputer
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//AggFilterComputer/text()");
        if (scriptReportingAggFilterComputer == null)
        {
          return false;
        }
      }

      scriptReportingDdlFilterComputer
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DdlFilterComputer/text()");
      if (scriptReportingDdlFilterComputer == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("DdlFilterComputer");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingDdlFilterComputer
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//DdlFilterComputer/text()");
        if (scriptReportingDdlFilterComputer == null)
        {
          return false;
        }
      }

      scriptReportingAggFilterUser
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//AggFilterUser/text()");
      if (scriptReportingAggFilterUser == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("AggFilterUser");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingAggFilterUser
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//AggFilterUser/text()");
        if (scriptReportingAggFilterUser == null)
        {
          return false;
        }
      }

      scriptReportingDdlFilterUser
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DdlFilterUser/text()");
      if (scriptReportingDdlFilterUser == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("DdlFilterUser");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingDdlFilterUser
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//DdlFilterUser/text()");
        if (scriptReportingDdlFilterUser == null)
        {
          return false;
        }
      }

      scriptReportingAggFilterDatabase
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//AggFilterDatabase/text()");
      if (scriptReportingAggFilterDatabase == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("AggFilterDatabase");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingAggFilterDatabase
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//AggFilterDatabase/text()");
        if (scriptReportingAggFilterDatabase == null)
        {
          return false;
        }
      }

      scriptReportingDdlFilterDatabase
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DdlFilterDatabase/text()");
      if (scriptReportingDdlFilterDatabase == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("DdlFilterDatabase");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingDdlFilterDatabase
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//DdlFilterDatabase/text()");
        if (scriptReportingDdlFilterDatabase == null)
        {
          return false;
        }
      }

      scriptReportingAggFilterTable
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//AggFilterTable/text()");
      if (scriptReportingAggFilterTable == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("AggFilterTable");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingAggFilterTable
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//AggFilterTable/text()");
        if (scriptReportingAggFilterTable == null)
        {
          return false;
        }
      }

      //Standard filters.
      scriptReportingStdFilterApplication
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//StdFilterApplication/text()");
      if (scriptReportingStdFilterApplication == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("StdFilterApplication");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingStdFilterApplication
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//StdFilterApplication/text()");
        if (scriptReportingStdFilterApplication == null)
        {
          return false;
        }
      }

      scriptReportingStdFilterComputer
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//StdFilterComputer/text()");
      if (scriptReportingStdFilterComputer == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("StdFilterComputer");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingStdFilterComputer
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//StdFilterComputer/text()");
        if (scriptReportingStdFilterComputer == null)
        {
          return false;
        }
      }

      scriptReportingStdFilterUser
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//StdFilterUser/text()");
      if (scriptReportingStdFilterUser == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("StdFilterUser");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingStdFilterUser
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//StdFilterUser/text()");
        if (scriptReportingStdFilterUser == null)
        {
          return false;
        }
      }

      scriptReportingStdFilterDatabase
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//StdFilterDatabase/text()");
      if (scriptReportingStdFilterDatabase == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("StdFilterDatabase");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingStdFilterDatabase
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//StdFilterDatabase/text()");
        if (scriptReportingStdFilterDatabase == null)
        {
          return false;
        }
      }

      scriptReportingStdFilterTable
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//StdFilterTable/text()");
      if (scriptReportingStdFilterTable == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("StdFilterTable");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingStdFilterTable
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//StdFilterTable/text()");
        if (scriptReportingStdFilterTable == null)
        {
          return false;
        }
      }

      scriptReportingStdFilterSchema
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//StdFilterSchema/text()");
      if (scriptReportingStdFilterSchema == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("StdFilterSchema");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingStdFilterSchema
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//StdFilterSchema/text()");
        if (scriptReportingStdFilterSchema == null)
        {
          return false;
        }
      }

      scriptReportingDdlFilterSchema
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//DdlFilterSchema/text()");
      if (scriptReportingDdlFilterSchema == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("DdlFilterSchema");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingDdlFilterSchema
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//DdlFilterSchema/text()");
        if (scriptReportingDdlFilterSchema == null)
        {
          return false;
        }
      }

      scriptReportingStdFilterField
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//StdFilterField/text()");
      if (scriptReportingStdFilterField == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("StdFilterField");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptReportingStdFilterField
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//StdFilterField/text()");
        if (scriptReportingStdFilterField == null)
        {
          return false;
        }
      }

      // Undo filters.
      scriptUndoFilterTable
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//UndoFilterTable/text()");
      if (scriptUndoFilterTable == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("UndoFilterTable");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptUndoFilterTable
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//UndoFilterTable/text()");
        if (scriptUndoFilterTable == null)
        {
          return false;
        }
      }

      scriptUndoFilterUser
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//UndoFilterUser/text()");
      if (scriptUndoFilterUser == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("UndoFilterUser");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptUndoFilterUser
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//UndoFilterUser/text()");
        if (scriptUndoFilterUser == null)
        {
          return false;
        }
      }

      scriptUndoFilterApplication
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//UndoFilterApplication/text()");
      if (scriptUndoFilterApplication == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("UndoFilterApplication");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptUndoFilterApplication
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//UndoFilterApplication/text()");
        if (scriptUndoFilterApplication == null)
        {
          return false;
        }
      }

      scriptUndoFilterComputer
        = (XmlCDataSection)
          xmlDoc.SelectSingleNode(
            "//UndoFilterComputer/text()");
      if (scriptUndoFilterComputer == null)
      {
        // Make a new element and set its content.
        XmlNode root = xmlDoc.CreateElement("UndoFilterComputer");
        root.InnerXml = "<![CDATA[]]>";
        xmlDoc.DocumentElement.AppendChild(root);

        // Reselect.
        scriptUndoFilterComputer
          = (XmlCDataSection)
            xmlDoc.SelectSingleNode(
              "//UndoFilterComputer/text()");
        if (scriptUndoFilterComputer == null)
        {
          return false;
        }
      }

      // Includes.
      includes = (XmlElement) xmlDoc.SelectSingleNode("//includes");
      // Replaces the shared include list with the entries from the document just loaded,
      // discarding any entries added in memory before this load.
      ResetIncludes();

      // Reached only after every required node resolved and the include list was rebuilt.
      isLoaded = true;
      return true;
    }

    /// <summary>
    /// Builds a new StringCollection and fills it from the includes element. Every child node is
    /// considered regardless of its element name, and only those whose text passes HasLength are
    /// kept. Duplicate names in the XML are kept here, in document order.
    /// </summary>
    public void ResetIncludes()
    {
      audit.SetIncludes(new StringCollection());
      foreach (XmlNode node in includes.ChildNodes)
      {
        if (node.InnerText.HasLength())
        {
          audit.Includes.Add(node.InnerText);
        }
      }
    }

    /// <summary>
    /// Order matters. SaveValid runs outside the try, so its RequiredDataException reaches the
    /// caller. UpdateIncludes then rewrites the includes element, the existing file is deleted, and
    /// only then is the document serialized and written. Any exception inside the try is swallowed
    /// and reported as false.
    /// </summary>
    public bool Save()
    {
      if (!SaveValid())
      {
        return false;
      }

      try
      {
        // Update includes.
        UpdateIncludes();

        // Serialization and writing happen only when this call reports true; otherwise the method
        // falls through to false, but the includes element has already been rewritten in memory.
        if (CommonFunction.DeleteFileWithCheckAttributes(fileName))
        {
          // Have to write it as a unicode file. Use string builder to ensure accurate output size.
          StringBuilder sb = new StringBuilder();
          // Serializing into a string first means the file is opened only after the whole document
          // has been produced.
          XmlTextWriter xtw = new XmlTextWriter(new StringWriter(sb));
          // Indented formatting re-indents the whole document on each save.
          xtw.Formatting = Formatting.Indented;
          xmlDoc.WriteTo(xtw);
          // Closing flushes the writer into the StringBuilder; reading sb before this could miss
          // buffered output.
          xtw.Close();

          WriteFileUnicodeString(fileName, sb.ToString());

          // A successful save also sets isLoaded, so a template created with NewFile and then
          // saved counts as loaded.
          isLoaded = true;
          return true;
        }
      }
      catch
      {
      }

      return false;
    }

    /// <summary>
    /// Encoding.Unicode is UTF-16 little-endian, and StreamWriter writes its byte order mark at the
    /// start of the file. With append set to false, an existing file is overwritten and a missing
    /// one is created.
    /// </summary>
    public static void WriteFileUnicodeString(string fileName, string str)
    {
      using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.Unicode))
      {
        writer.Write(str);
      }
    }

    /// <summary>
    /// An empty or null Path keeps the current fileName. For example, Save("") after
    /// LoadFile("a.xml") writes back to a.xml. TemplatePath is updated with the resulting name
    /// whether or not the save succeeded.
    /// </summary>
    public bool Save(string Path)
    {
      fileName = Path.HasLength() ? Path : fileName;
      bool ret = Save();

      TriggerInfo.Audit.TemplatePath = fileName;

      return ret;
    }

    /// <summary>
    /// Only the header name is checked, and errorList[1] is never filled here. When the check fails
    /// the method throws instead of returning false, so a returned value is always true. If the
    /// template has no header/name element, headerName is null and reading it throws
    /// NullReferenceException.
    /// </summary>
    public bool SaveValid()
    {
      string[] errorList = new string[2];
      errorList[0] = string.Empty;
      errorList[1] = string.Empty;

      if (!headerName.InnerText.HasLength())
      {
        // With errorList[0] empty, Format gives " Architecture Name" followed by a newline, with a
        // leading space. The exception message then reads "Required data is missing:", two
        // newlines, then that line.
        errorList[0] = String.Format("{0} Architecture Name{1}", errorList[0], Environment.NewLine);
      }

      if (errorList[0].HasLength() || errorList[1].HasLength())
      {
        throw new RequiredDataException("Required data is missing: " +
                                        Environment.NewLine + Environment.NewLine + errorList[0]);
      }

      return true;
    }

    /// <summary>
    /// Makes the includes element mirror the shared list: one filename element per list entry, in
    /// list order, duplicates included.
    /// </summary>
    public void UpdateIncludes()
    {
      ClearIncludes();
      foreach (string s in audit.Includes)
      {
        // AddInclude adds to the list only when the value is absent, and each value here comes
        // from that same list, so the list is never modified while this foreach is enumerating it.
        AddInclude(s);
      }
    }

    /// <summary>
    /// Writes a filename element into includes and, when the value is new, also appends it to the
    /// shared list, keeping the XML and the list in step for callers outside UpdateIncludes.
    /// </summary>
    private void AddInclude(string data)
    {
      XmlElement newNode = xmlDoc.CreateElement("filename");
      newNode.InnerText = data;
      includes.AppendChild(newNode);
      if (!audit.Includes.Contains(data))
      {
        audit.Includes.Add(data);
      }
    }

    /// <summary>
    /// Walks backwards because ChildNodes is a live list that shrinks as nodes are removed. With
    /// three children, i goes 2, 1, 0 and each index is still valid when used. A forward loop would
    /// shift the remaining nodes down and skip every other one.
    /// </summary>
    private void ClearIncludes()
    {
      for (var i = includes.ChildNodes.Count - 1; i >= 0; i--)
      {
        includes.RemoveChild(includes.ChildNodes[i]);
      }
    }

    /// <summary>
    /// Turns a missing node into an empty string, so getters never return null even when a section
    /// was absent from the template.
    /// </summary>
    private string NodeText(XmlNode obj)
    {
      if (obj != null)
      {
        return obj.InnerText;
      }
      return "";
    }
  }
}
