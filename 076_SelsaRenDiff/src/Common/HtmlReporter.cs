/*
 * Writes the non-interactive HTML structure report section that lists, per object class, which
 * kinds of difference each differing object has. DifferencesByObjectData walks the two-dimensional
 * sqlClasses table and calls WriteCollection for each known class. WriteCollection emits one table
 * per class, with header columns taken from the first object that has difference codes. Name cells
 * and script entries are cross-linked through matching "ref" and "diff" anchors built from the
 * same script index.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Dependency;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine;
using File = System.IO.File;
using System.IO;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Common
{
    public class HtmlReporter: HtmlReporterBase
    {
        public HtmlReporter(StructureHtmlOptions sho, IProgressInfo pi) :base (sho, pi)
        {
            interactive = false;
        }

        protected override void WriteDifferencesByObjectStart()
        {
            // The Scripts DIV is written empty; it is emitted whenever IncludeScripts is set, even
            // when the differences section is off.
            if (SO.DifferencesByObject)
                DifferencesByObjectData();

            if(SO.IncludeScripts)
                WriteLine("\t<DIV ID=\"Scripts\"></DIV>");
        }

        protected override void WriteDifferenceInfo(ArrayList alDiffCaptions, Hashtable ObjClassToDiffCaptionsIndex, CatalogObject obj)
        {       
			// Writes the literal null in place of per-object difference info for this reporter.
			WriteLine("\t\tnull");
        }

        /// <summary>
        /// A scriptId of -1 gives the encoded name alone. Otherwise the anchor is named ref{id}
        /// and, only for different objects, links to #diff{id}. For example, id 3 gives name="ref3"
        /// href="#diff3".
        /// </summary>
        protected override string tdName(IMatchedObject obj, int scriptId)
        {
            string name = System.Net.WebUtility.HtmlEncode(obj.Name);
            return td(scriptId == -1 ? name : string.Format(CultureInfo.InvariantCulture, @"<a name=""ref{0}""{1}>{2}</a>", scriptId, obj.Different ? string.Format(CultureInfo.InvariantCulture, @" href=""#diff{0}""", scriptId) : string.Empty, name));
        }

        void WriteCollection(SqlObjClass cls)
        {
            // Classes not selected for loading get no title or table; a loaded class with no
            // objects still gets its title before the early return.
            if (!CPO.Load[cls])
                return;
            IMatchedObjectsCollection collection = coreProject.Structure.CollectionByType(cls);
            WriteTitle(collection.Caption);
            IDictionary objs = collection.AsIDictionary;
            ArrayList ids = new ArrayList(objs.Keys);
            ids.Sort();
            if (ids.Count == 0)
                return;
            
            WriteLine("<table class=\"inner\" cellspacing=0>");
            WriteLine(trb);
            WriteLine(th(strings.Name));

            StringBuilder sampleOfEquals = new StringBuilder();
            string sampleOfEqual = sampleOfEquals.ToString();
            // Header columns come from the first object with a non-empty DifferencesList, so every
            // row of the class is assumed to have that column layout. sampleOfEqual holds one
            // empty cell per column for rows that have no codes.
            foreach (string id in ids)
            {
                DiffCode[] dcs = ((CatalogObject)objs[id]).DifferencesList;
                if (dcs.Length == 0) continue;

                foreach (DiffCode dc in dcs)
                {
                    WriteLine(th(DiffItem.GetDescription(dc)));
                    sampleOfEquals.Append(td(""));
                } 
                sampleOfEqual = sampleOfEquals.ToString();
                break;
            }
            WriteLine(tre);
            foreach(string id in ids)
            {
                CatalogObject obj = (CatalogObject)objs[id];
                // Only objects that were compared, differ and pass
                // CheckAcceptingObjectForReporting get a row.
                if(!obj.Compared || !obj.Different || !CheckAcceptingObjectForReporting(obj, SO))
                    continue;
                DiffCode[] dcs = obj.DifferencesList;

                WriteLine(trb);
                object scriptIndex = scriptObjectsIndexes[obj];
                string name = System.Net.WebUtility.HtmlEncode(obj.Name);
                // Mirrors tdName: script index 3 gives href="#ref3" name="diff3", so the row and
                // its script link to each other.
                WriteLine(td(scriptIndex == null ? name : string.Format(CultureInfo.InvariantCulture, @"<a href=""#ref{0}"" name=""diff{0}"">{1}</a>", scriptIndex, name)));
                if (dcs.Length == 0)
                    WriteLine(sampleOfEqual);
                else foreach(DiffCode dc in dcs)               
                        WriteLine(td(cTrue(obj.Diff.Get(dc))));
               
                WriteLine(tre);
            }
            WriteLine("</table>");
        }

        void DifferencesByObjectData()
        {
            WriteTitle(SelsaRen.Diff.Engine.HtmlReport.DifferencesByObject);
            // from sets the column count: 2 columns of sqlClasses for SQL 2005 compatible
            // projects, otherwise only the first. Classes are visited column by column, and
            // Unknown entries are skipped.
            for(int from = coreProject.IsSql2005Compatible ? 2 : 1, j = 0; j < from; j++)
                for(int i = 0; i < sqlClasses.GetLength(0); i++)
                {
                    var cls = sqlClasses[i, j];
                    if(cls != SqlObjClass.Unknown)
                        WriteCollection(cls);
                }
        }
	}
}
