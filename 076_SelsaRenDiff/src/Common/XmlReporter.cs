/*
 * Builds an XML report of a structure comparison held by Core.StructureProject and writes it to a
 * file. Write creates a fresh static document and root, adds header elements for servers,
 * databases and their backup or snapshot sources, then one element per non-empty object-class
 * collection with counts and one child per compared, filter-matched object. Each object's child
 * carries flag elements for its differences plus a Diff_Code that sums a power-of-two code per
 * true difference, taken from the table built once by the static constructor. The private helpers
 * all write into the static document, so they work only inside a Write call.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections;
using System.Globalization;

using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Common.Misc;


namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// Takes methods of generating xml file containing comparison results
    /// </summary>
    public abstract class XmlReporter
    {
        private const string sDiffCode = "Diff_Code";
        private static XmlElement root;
        private static XmlDocument doc;
        /// <summary>
        /// Maps each DiffCode to its bit value; read by AddObjProps through Convert.ToDecimal, so
        /// long, ulong and decimal entries all work.
        /// </summary>
        private static Hashtable ht = new Hashtable(1000);

        static XmlReporter()
        {
            InitDiffConsts();
        }

        /// <summary>
        /// Defaults to Encoding.Unicode, i.e. UTF-16 output.
        /// </summary>
        public static void Write(string filePath)
        {
            Write(filePath, Encoding.Unicode);
        }

        public static void Write(string filePath, Encoding enc)
        {
            AppLog.Info("Generation xml report started");
            // Start time is taken before any document work so the logged duration covers building
            // and writing.
            DateTime start = DateTime.Now;
            CoreProject core = Core.StructureProject;

            // The stage length is the number of object-class collections, matching the one
            // UpdateProgress call per collection below.
            core.StageStart(ProgressStage.GenerationXmlReport, core.Structure.CollectionsByObjectClass.Count);
            
            // A new document each call replaces the one from any previous report, so results never
            // accumulate across calls.
            doc = new XmlDocument();
            root = doc.CreateElement("root");
            AddAttribute(root, "name", "SelsaRen Diff Structure Difference Report");
        
            AddElement(root, "Legal", core.Options.Legal);
            AddElement(root, "Author", core.Options.Author);
            // Written with the current culture's default date format, so the text varies by
            // machine.
            AddElement(root, "Date", DateTime.Now.ToString());
        
            AddElement(root, "Server1", core.Database1.DatabaseInfo.ServerName);
            AddElement(root, "Server2", core.Database2.DatabaseInfo.ServerName);
            AddElement(root, "Database1", core.Database1.DatabaseInfo.DatabaseName);
            AddElement(root, "Database2", core.Database2.DatabaseInfo.DatabaseName);

            // Only backup and snapshot sources add elements; any other source type adds nothing
            // for that side.
            switch (core.Database1.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Backup:
                    {
                        XmlElement backupsNode = AddElement(root, "BackupFiles1", string.Empty);
                        // A null file list still yields an empty BackupFiles1 element.
                        if (core.Database1.DatabaseInfo.BackupFiles != null)
                        {
                            foreach (string file in core.Database1.DatabaseInfo.BackupFiles)
                                AddElement(backupsNode, "File", file);
                        }
                        break;
                    }
                case DiffDataSourceType.Snapshot:
                    AddElement(root, "Snapshot1", core.Database1.DatabaseInfo.SnapshotFilename);
                    break;
            }

            switch (core.Database2.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Backup:
                    {
                        XmlElement backupsNode = AddElement(root, "BackupFiles2", string.Empty);
                        if (core.Database2.DatabaseInfo.BackupFiles != null)
                        {
                            foreach (string file in core.Database2.DatabaseInfo.BackupFiles)
                                AddElement(backupsNode, "File", file);
                        }
                        break;
                    }
                case DiffDataSourceType.Snapshot:
                    AddElement(root, "Snapshot2", core.Database2.DatabaseInfo.SnapshotFilename);
                    break;
            }

            IStructureCatalog str = core.Structure;
            foreach (IMatchedObjectsCollection dict in str.CollectionsByObjectClass.Values)
            {
                core.UpdateProgress(string.Format(CultureInfo.CurrentCulture,
                    Properties.strings.GenerationXmlReportFor, dict.ObjectClass.ToString()));
                AddMatchedObjectsCollection(dict);
            }

            // Root is attached only after all children are built; the XmlDocument then has a
            // single document element.
            doc.AppendChild(root);

            XmlTextWriter xml = new XmlTextWriter(filePath, enc);
            xml.Formatting = Formatting.Indented;
            // The finally block closes the file writer even when WriteTo throws.
            try
            {
                doc.WriteTo(xml);
            }
            finally
            {
                xml.Close();
            }

            // Elapsed time is logged in milliseconds.
            TimeSpan time = DateTime.Now.Subtract(start);
            AppLog.Info(Properties.strings.GenerationXmlReportFinished);
            AppLog.Info(string.Format(CultureInfo.CurrentCulture,
                Properties.strings.GenerationXmlReportTime, time.TotalMilliseconds));
        }

        private static void AddClassProps(XmlElement el, IMatchedObjectsCollection dict)
        {
            // Counts only objects both compared and matched by the filter, the same test
            // AddMatchedObjectsCollection uses for child elements; each flag is tested on its own,
            // so the four totals need not add up to the number of objects counted.
            int countModified = 0;
            int countMaster = 0;
            int countTarget = 0;
            int countEqual = 0;
            foreach (CatalogObject obj in dict)
            {
                if (!obj.Compared || (obj.FilterMatched == false))
                    continue;
                if (obj.Different)
                    countModified++;
                if (obj.InMasterOnly)
                    countMaster++;
                if (obj.InTargetOnly)
                    countTarget++;
                if (obj.Equal)
                    countEqual++;

            }
            AddAttribute(el, "CountDifferent", countModified);
            AddAttribute(el, "CountSourceOnly", countMaster);
            AddAttribute(el, "CountDestinationOnly", countTarget);
            AddAttribute(el, "CountIdentical", countEqual);
        }

        /// <summary>
        /// Assigns each DiffCode a distinct power of two, from 1 up to 2^68, so a sum of codes
        /// identifies exactly which differences were present.
        /// </summary>
        private static void InitDiffConsts()
        {
            ht[DiffCode.ExtendedProperties] = 1L;
            ht[DiffCode.Statistics] = 2L; 
            ht[DiffCode.Body] = 16L; 
            ht[DiffCode.ANSI] = 32L; 
            ht[DiffCode.Columns] = 64L; 
            ht[DiffCode.Default] = 128L; 
            ht[DiffCode.Indexes] = 256L; 
            ht[DiffCode.CheckConstraints] = 65536L; 
            ht[DiffCode.ForeignKeys] = 1024L; 
            ht[DiffCode.Permissions] = 4096L; 
            ht[DiffCode.BoundDefaults] = 16384L; 
            ht[DiffCode.BoundRules] = 8192L; 
            ht[DiffCode.FileGroups] = 8L; 
            ht[DiffCode.PrimaryKey] = 512L; 
            ht[DiffCode.Unique] = 4L; 
            ht[DiffCode.Identities] = 32768L; 
            ht[DiffCode.Members] = 2097152L; 
            ht[DiffCode.Parameters] = 2048L; 
            ht[DiffCode.Nullable] = 131072L; 
            ht[DiffCode.Scale] = 262144L; 
            ht[DiffCode.Size] = 524288L; 
            ht[DiffCode.Owner] = 1048576L; 
            ht[DiffCode.RemoteService] = 4194304L;
            ht[DiffCode.BrokerInstance] = 8388608L;
            ht[DiffCode.Lifetime] = 16777216L;
            ht[DiffCode.BaseType] = 33554432L;
            ht[DiffCode.MessageTypes] = 67108864L;
            ht[DiffCode.Disabled] = 134217728L;
            ht[DiffCode.DefaultConstraints] = 268435456L;
            ht[DiffCode.FulltextIndex] = 536870912L; 
            ht[DiffCode.XMLIndexes] = 1073741824L; 
            ht[DiffCode.Collation] = 2147483648L; 
            ht[DiffCode.Assembly] = 4294967296L; 
            ht[DiffCode.AssemblyClass] = 8589934592L;
            ht[DiffCode.DefaultSchema] = 17179869184L; 
            ht[DiffCode.Identity] = 34359738368L; 
            ht[DiffCode.Definition] = 68719476736L; 
            ht[DiffCode.BaseObject] = 137438953472L;
            ht[DiffCode.Path] = 274877906944L;
            ht[DiffCode.AccentSensitivity] = 549755813888L;
            ht[DiffCode.PartitionFunction] = 1099511627776L;
            ht[DiffCode.Parameter] = 2199023255552L;
            ht[DiffCode.CLRName] = 4398046511104L;
            ht[DiffCode.ManifestFile] = 8796093022208L;
            ht[DiffCode.Files] = 17592186044416L;
            ht[DiffCode.Queue] = 35184372088832L;
            ht[DiffCode.Contracts] = 70368744177664L;
            ht[DiffCode.Activation] = 140737488355328L;
            ht[DiffCode.Retention] = 281474976710656L;
            ht[DiffCode.Enqueue] = 562949953421312L;
            ht[DiffCode.Address] = 1125899906842624L;
            ht[DiffCode.Validation] = 2251799813685248L;
            ht[DiffCode.XmlSchemaCollection] = 4503599627370496L;
            
            // Values past 2^52 are written as shifts of a long, which reaches 1 << 62 as its
            // highest positive bit.
            ht[DiffCode.Parent] = (long) 1 << 53;
            ht[DiffCode.Service] = (long) 1 << 54;
            ht[DiffCode.FanIn] = (long) 1 << 55;
            ht[DiffCode.EventTypes] = (long) 1 << 56;
            ht[DiffCode.DataSpace] = (long) 1 << 57;
            ht[DiffCode.ParameterType] = (long) 1 << 58;
            ht[DiffCode.Range] = (long)1 << 59;
            ht[DiffCode.PermissionSet] = (long)1 << 60;
            ht[DiffCode.Status] = (long)1 << 61;
            ht[DiffCode.BoundDefault] = (long) 1 << 62;
            // 2^63 does not fit in a long, so it is held as ulong, and the larger values are
            // decimals, since no 64-bit integer holds 2^64 and above.
            ulong highBit = (ulong) 1 << 63;
            ht[DiffCode.BoundRule] = highBit;
            ht[DiffCode.FileGroup] = 2m * highBit;
            ht[DiffCode.MirrorAddress] = 4m * highBit;
            ht[DiffCode.BoundaryValues] = 8m * highBit;
            ht[DiffCode.ReturnType] = 16m * highBit;
            ht[DiffCode.AssemblyMethod] = 32m * highBit;
        }

        private static decimal AddObjProps(XmlElement xe, CatalogObject obj)
        {
            decimal objectCode = 0;
            AddElement(xe, "Name", (obj.Name1 != null) ? obj.Name1 : obj.Name2);
            AddElement(xe, "Owner1", (obj.Owner1 != null) ? obj.Owner1 : String.Empty);
            AddElement(xe, "Owner2", (obj.Owner2 != null) ? obj.Owner2 : String.Empty);
            // Different takes precedence over InMasterOnly and InTargetOnly; with none set the
            // type is "=". E.g. an object that is both Different and InMasterOnly is reported as
            // "<>".
            string diffType = "=";
            if (obj.Different)
                diffType = "<>";
            else if (obj.InMasterOnly)
                diffType = ">";
            else if (obj.InTargetOnly)
                diffType = "<";
            AddElementText(xe, "DiffType", diffType);
            // Element names come from each difference's description with spaces removed, since XML
            // names cannot contain spaces; a description such as "Check Constraints" would give
            // DiffCheckConstraints.
            foreach (DiffCode itDiff in obj.DifferencesList)
            {
                string name =  DiffItem.GetDescription(itDiff);
                // Only differences whose flag is true add their code; with Body (16) and Columns
                // (64) true and others false, the method returns 80. A DiffCode missing from ht
                // reads as null, which Convert.ToDecimal turns into 0.
                objectCode += AddElement(xe, "Diff" + name.Replace(" ", String.Empty),
                                         obj.Diff.Get(itDiff), Convert.ToDecimal(ht[itDiff], CultureInfo.InvariantCulture));
            }

            return objectCode;
        }

        /// <summary>
        /// Adds descriptive information about differences of the objects in the collection
        /// to the report document.
        /// </summary>
        private static void AddMatchedObjectsCollection(IMatchedObjectsCollection dict)
        {
            // Empty collections produce no element; a collection whose objects are all filtered
            // out still gets an element with zero counts.
            if (dict.Count == 0)
                return;
            // Spaces are stripped because XmlDocument.CreateElement rejects names that are not
            // valid XML names.
            string caption = dict.Caption.Replace(" ", String.Empty);
            string singular = dict.ObjectClass.ToString().Replace(" ", String.Empty);
            XmlElement xe = doc.CreateElement(caption);
            AddClassProps(xe, dict);

            foreach (CatalogObject obj in dict)
            {
                if (!obj.Compared || (obj.FilterMatched == false))
                    continue;
                XmlElement xobj = doc.CreateElement(singular);
                // AddObjProps runs first, so Diff_Code is appended after the name, owner, type and
                // difference elements and holds their summed codes.
                AddElement(xobj, sDiffCode, AddObjProps(xobj, obj));
                xe.AppendChild(xobj);
            }
            root.AppendChild(xe);
        }


        private static XmlAttribute AddAttribute(XmlElement Node, string Name, int Value)
        {
            return AddAttribute(Node, Name, Value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// SetNamedItem replaces an attribute of the same name already on the node rather than
        /// adding a second.
        /// </summary>
        private static XmlAttribute AddAttribute(XmlElement Node, string Name, string Value)
        {
            XmlAttribute pAttr = doc.CreateAttribute(Name);
            pAttr.Value = Value;
            Node.Attributes.SetNamedItem(pAttr);
            return pAttr;
        }

        /// <summary>
        /// Writes the flag as bool.ToString text, True or False, and returns code only for true so
        /// callers can sum the results.
        /// </summary>
        private static decimal AddElement(XmlElement Node, string Name, bool Value, decimal code)
        {
            AddElement(Node, Name, Value.ToString());
            if (Value)
                return code;
            return 0;
        }

        /// <summary>
        /// Decimal values use invariant formatting, so Diff_Code text such as 80 has no
        /// culture-specific separators.
        /// </summary>
        private static XmlElement AddElement(XmlElement Node, string Name, decimal Value)
        {
            return AddElement(Node, Name, Value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Null becomes an empty string and surrounding whitespace is trimmed before the text is
        /// stored.
        /// </summary>
        private static XmlElement AddElement(XmlElement Node, string Name, string Value)
        {
            XmlElement ret = doc.CreateElement(Name);
            ret.InnerText = (Value ?? string.Empty).Trim();
            Node.AppendChild(ret);
            return ret;
        }

        /// <summary>
        /// Unlike AddElement, the value is written without trimming.
        /// </summary>
        private static XmlElement AddElementText(XmlElement Node, string Name, string Value)
        {
            XmlElement ret = doc.CreateElement(Name);
            ret.InnerText = Value;
            Node.AppendChild(ret);
            return ret;
        }
    }
}
