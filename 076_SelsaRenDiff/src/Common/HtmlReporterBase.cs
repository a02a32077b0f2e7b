using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// Writes the HTML report of a schema comparison: the header, the summary per object class,
    /// the comparison result of each object, the differences by object and the object scripts.
    /// The derived reporters decide how the per-object parts look.
    /// </summary>
    public abstract class HtmlReporterBase
    {
        protected const string trb = "    <tr>";
        protected const string tre = "    </tr>";
        protected const string ReportTrue = "x";
        protected const string ReportEmpty = "&nbsp;";
        const string ResourcePrefix = "SelsaRen.Diff.Common.HTML.";

        /// <summary>
        /// The classes reported one by one: the first column holds those of every server version,
        /// the second those that SQL Server 2005 added; Unknown fills the shorter column.
        /// </summary>
        protected static readonly SqlObjClass[,] sqlClasses = BuildSqlClasses();

        protected bool interactive = true;
        protected CoreProject coreProject;
        protected readonly Hashtable scriptObjectsIndexes = new Hashtable();
        readonly IProgressInfo pi;
        StreamWriter sw;

        protected HtmlReporterBase(StructureHtmlOptions sho, IProgressInfo pi)
        {
            if (sho == null)
                throw new ArgumentNullException("sho");
            SO = sho;
            this.pi = pi ?? new ProgressStub();
        }

        /// <summary>Report options.</summary>
        protected StructureHtmlOptions SO { get; private set; }

        /// <summary>Options of the compared project.</summary>
        protected Engine.Options.Options CPO
        {
            get { return coreProject.Options; }
        }

        /// <summary>
        /// Writes the report of the compared project to the file.
        /// </summary>
        public void Write(CoreProject project, string filePath)
        {
            Write(project, filePath, Encoding.UTF8);
        }

        public void Write(CoreProject project, string filePath, Encoding encoding)
        {
            if (project == null)
                throw new ArgumentNullException("project");
            coreProject = project;
            string folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
            Directory.CreateDirectory(folder);

            List<CatalogObject> objects = ReportedObjects();
            scriptObjectsIndexes.Clear();
            for (int i = 0; i < objects.Count; i++)
                scriptObjectsIndexes[objects[i]] = i;

            using (StreamWriter writer = sw = new StreamWriter(filePath, false, encoding))
            {
                WriteLine("<html>");
                WriteLine("<head>");
                WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + encoding.WebName + "\">");
                WriteLine("<title>" + HtmlEncode(HtmlReport.ReportTitleStruct) + "</title>");
                WriteLine("</head>");
                WriteLine("<body>");
                WriteHeader();
                if (SO.ComparisonSummary)
                    WriteSummary();
                if (SO.ComparisonResultsByObject)
                    WriteResults(objects);
                WriteDifferencesByObjectStart();
                WriteObjectsData(objects);
                if (SO.IncludeScripts)
                    WriteScripts(objects);
                WriteLine("</body>");
                WriteLine("</html>");
            }
            sw = null;
        }

        /// <summary>
        /// Writes what comes before the per-object data: scripts or views the report options add.
        /// </summary>
        protected virtual void WriteDifferencesByObjectStart()
        {
        }

        /// <summary>
        /// Writes the captions of the difference codes, per object class, that the object entries
        /// point at.
        /// </summary>
        protected virtual void WriteDifferencesData(ArrayList alDiffCaptions)
        {
        }

        /// <summary>
        /// Writes one object's entry of the per-object difference data.
        /// </summary>
        protected abstract void WriteDifferenceInfo(ArrayList alDiffCaptions, Hashtable ObjClassToDiffCaptionsIndex, CatalogObject obj);

        /// <summary>
        /// The name cell of an object; scriptId is the index of its script, -1 when it has none.
        /// </summary>
        protected abstract string tdName(IMatchedObject obj, int scriptId);

        /// <summary>
        /// Whether the object is reported under the options: compared, checked when only checked
        /// objects are asked for, and of a kind (equal, different, source or destination only)
        /// that the options include.
        /// </summary>
        protected static bool CheckAcceptingObjectForReporting(CatalogObject obj, StructureHtmlOptions so)
        {
            if (!obj.Compared)
                return false;
            if (so.CheckedOnly && !obj.CheckedForSynchronize)
                return false;
            if (obj.InSourceOnly)
                return so.SourceOnly;
            if (obj.InDestinationOnly)
                return so.DestinationOnly;
            return obj.Different ? so.Different : so.Equal;
        }

        protected void Write(string str)
        {
            sw.Write(str);
        }

        protected void WriteLine(string str)
        {
            sw.WriteLine(str);
        }

        protected void WriteTitle(string caption)
        {
            WriteLine("<h3>" + HtmlEncode(caption) + "</h3>");
        }

        /// <summary>
        /// Writes an embedded HTML part of the report; parts that are not embedded are left out.
        /// </summary>
        protected void WriteResource(string resourceName)
        {
            using (Stream stream = typeof(HtmlReporterBase).Assembly.GetManifestResourceStream(ResourcePrefix + resourceName))
            {
                if (stream == null)
                    return;
                using (StreamReader reader = new StreamReader(stream))
                    WriteLine(reader.ReadToEnd());
            }
        }

        protected static string th(string text)
        {
            return "      <th>" + text + "</th>";
        }

        protected static string td(string text)
        {
            return "      <td>" + text + "</td>";
        }

        protected static string cTrue(bool value)
        {
            return value ? ReportTrue : ReportEmpty;
        }

        protected static string HtmlEncode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }

        void WriteHeader()
        {
            WriteLine("<h2>" + HtmlEncode(HtmlReport.ReportTitleStruct) + "</h2>");
            WriteLine("<table class=\"header\" cellspacing=0>");
            WriteRow(HtmlReport.SourceDatabase, coreProject.Database1.DatabaseInfo.DatasourceDisplayName);
            WriteRow(HtmlReport.InDestination, coreProject.Database2.DatabaseInfo.DatasourceDisplayName);
            WriteRow(HtmlReport.Date, DateTime.Now.ToString(CultureInfo.CurrentCulture));
            WriteLine("</table>");
        }

        void WriteRow(string caption, string value)
        {
            WriteLine(trb);
            WriteLine(th(HtmlEncode(caption)));
            WriteLine(td(HtmlEncode(value)));
            WriteLine(tre);
        }

        void WriteSummary()
        {
            WriteTitle(HtmlReport.ComparisonSummary);
            WriteLine("<table class=\"inner\" cellspacing=0>");
            WriteLine(trb);
            WriteLine(th(HtmlEncode(HtmlReport.DiffType)));
            WriteLine(th(HtmlEncode(HtmlReport.Equal)));
            WriteLine(th(HtmlEncode(HtmlReport.Different)));
            WriteLine(th(HtmlEncode(HtmlReport.InSourceOnly)));
            WriteLine(th(HtmlEncode(HtmlReport.InDestinationOnly)));
            WriteLine(tre);
            foreach (IMatchedObjectsCollection collection in Collections())
            {
                if (collection.Count == 0)
                    continue;
                WriteLine(trb);
                WriteLine(td(HtmlEncode(collection.Caption)));
                WriteLine(td(collection.CountEqual.ToString(CultureInfo.InvariantCulture)));
                WriteLine(td(collection.CountNotEqual.ToString(CultureInfo.InvariantCulture)));
                WriteLine(td(collection.CountMasterOnly.ToString(CultureInfo.InvariantCulture)));
                WriteLine(td(collection.CountTargetOnly.ToString(CultureInfo.InvariantCulture)));
                WriteLine(tre);
            }
            WriteLine("</table>");
        }

        void WriteResults(List<CatalogObject> objects)
        {
            WriteTitle(HtmlReport.ComparisonResultsByObject);
            WriteLine("<table class=\"inner\" cellspacing=0>");
            WriteLine(trb);
            WriteLine(th(HtmlEncode(HtmlReport.DiffType)));
            WriteLine(th(HtmlEncode(HtmlReport.Name)));
            WriteLine(th(HtmlEncode(HtmlReport.InSource)));
            WriteLine(th(HtmlEncode(HtmlReport.InDestination)));
            WriteLine(th(HtmlEncode(HtmlReport.Different)));
            WriteLine(tre);
            foreach (CatalogObject obj in objects)
            {
                WriteLine(trb);
                WriteLine(td(HtmlEncode(obj.ObjectClassName)));
                WriteLine(tdName(obj, (int)scriptObjectsIndexes[obj]));
                WriteLine(td(cTrue(obj.InSource)));
                WriteLine(td(cTrue(obj.InDestination)));
                WriteLine(td(cTrue(obj.Different)));
                WriteLine(tre);
            }
            WriteLine("</table>");
        }

        void WriteObjectsData(List<CatalogObject> objects)
        {
            ArrayList alDiffCaptions = new ArrayList();
            Hashtable objClassToDiffCaptionsIndex = new Hashtable();
            WriteLine("<script type=\"text/javascript\">");
            WriteLine("var diffInfo = new Array(");
            for (int i = 0; i < objects.Count; i++)
            {
                WriteDifferenceInfo(alDiffCaptions, objClassToDiffCaptionsIndex, objects[i]);
                if (i < objects.Count - 1)
                    WriteLine(",");
            }
            WriteLine(");");
            WriteDifferencesData(alDiffCaptions);
            WriteLine("</script>");
        }

        void WriteScripts(List<CatalogObject> objects)
        {
            WriteTitle(HtmlReport.ViewSQL);
            foreach (CatalogObject obj in objects)
            {
                int index = (int)scriptObjectsIndexes[obj];
                WriteLine(string.Format(CultureInfo.InvariantCulture, "<a name=\"script{0}\"></a><h4>{1}</h4>", index, HtmlEncode(obj.Name)));
                WriteLine("<table class=\"script\" cellspacing=0>");
                WriteLine(trb);
                WriteLine(td("<pre>" + HtmlEncode(Ddl(obj.InSource ? obj.SqlObjectSource : null)) + "</pre>"));
                WriteLine(td("<pre>" + HtmlEncode(Ddl(obj.InDestination ? obj.SqlObjectDestination : null)) + "</pre>"));
                WriteLine(tre);
                WriteLine("</table>");
            }
        }

        static string Ddl(SqlObject obj)
        {
            string script;
            if (obj == null || !obj.ScriptCreate(out script))
                return string.Empty;
            return script;
        }

        IEnumerable<IMatchedObjectsCollection> Collections()
        {
            foreach (SqlObjClass cls in DiffBaseClass.GetObjectClassesByCompatibility(coreProject.ComparisonCompatibilityLevel))
            {
                IMatchedObjectsCollection collection = coreProject.Structure.CollectionByType(cls);
                if (collection != null)
                    yield return collection;
            }
        }

        List<CatalogObject> ReportedObjects()
        {
            List<CatalogObject> objects = new List<CatalogObject>();
            int count = 0;
            foreach (IMatchedObjectsCollection collection in Collections())
                count += collection.Count;
            pi.SetMin(0);
            pi.SetMax(count);
            pi.SetText(HtmlReport.WritingObjectComparisonResults ?? string.Empty);
            foreach (IMatchedObjectsCollection collection in Collections())
            {
                foreach (CatalogObject obj in collection)
                {
                    pi.Inc();
                    if (CheckAcceptingObjectForReporting(obj, SO))
                        objects.Add(obj);
                }
            }
            return objects;
        }

        static SqlObjClass[,] BuildSqlClasses()
        {
            SqlObjClass[] all = SqlHelper.SQL2000Classes;
            List<SqlObjClass> added = new List<SqlObjClass>(SqlHelper.SQL2005Classes);
            added.AddRange(SqlHelper.SQL2008Classes);
            added.AddRange(SqlHelper.SQL2012Classes);
            added.AddRange(SqlHelper.SQL2016Classes);
            int rows = Math.Max(all.Length, added.Count);
            SqlObjClass[,] classes = new SqlObjClass[rows, 2];
            for (int i = 0; i < rows; i++)
            {
                classes[i, 0] = i < all.Length ? all[i] : SqlObjClass.Unknown;
                classes[i, 1] = i < added.Count ? added[i] : SqlObjClass.Unknown;
            }
            return classes;
        }
    }
}
