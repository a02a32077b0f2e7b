/*
 * Turns per-object comparison results into an HTML report with inline JavaScript data for
 * interactive viewing. WriteDifferencesByObjectStart writes the script resources selected by the
 * options. WriteDifferenceInfo then runs for each object and fills a list of captions per object
 * class that it shares with WriteDifferencesData, which later writes that list as the diffCaptions
 * array. tdName writes each object's name cell and links its click handler to the same script id.
 */
using System;
using System.Collections;
using System.Net;
using System.Text;

using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Common.Dependency;

namespace SelsaRen.Diff.Common
{
    public class HtmlReporterDetailed : HtmlReporterBase
    {
        const string Comma = ",";

        public HtmlReporterDetailed(StructureHtmlOptions sho, IProgressInfo pi) : base(sho, pi)
        {
        }

        protected override void WriteDifferencesByObjectStart()
        {
            if (SO.IncludeScripts)
                WriteResource("Interactive Scripts.htm");
            if (SO.DifferencesByObject)
                WriteResource("Interactive Diffs.htm");
        }

        protected override void WriteDifferencesData(ArrayList alDiffCaptions)
        {
            if (SO.DifferencesByObject)
            {
                // Each inner row holds the captions of one object class, in the order
                // WriteDifferenceInfo registered the classes. For example, rows [["A","B"],[]]
                // become "new Array('A','B')" and "new Array()".
                WriteLine("var diffCaptions = new Array(");
                var sb = new StringBuilder();
                foreach (ArrayList strings in alDiffCaptions)
                {
                    sb.Append("\t\tnew Array(");
                    foreach (string caption in strings)
                    {
                        sb.Append(string.Format("'{0}'", EscapeJsString(caption)));
                        sb.Append(Comma);
                    }
                    // Drops the comma after the last caption so the row has no empty trailing
                    // element.
                    if (strings.Count > 0)
                        sb.Remove(sb.Length - 1, 1);
                    sb.AppendLine("),");
                }
                // Drops the separator left after the last row before the outer array is closed.
                if (alDiffCaptions.Count > 0)
                    sb.Remove(sb.Length - 3, 3);
                sb.Append(");");
                WriteLine(sb.ToString());
            }
        }

        protected override void WriteDifferenceInfo(ArrayList alDiffCaptions, Hashtable ObjClassToDiffCaptionsIndex, CatalogObject obj)
        {
            // Writes a "null" placeholder when per-object differences are turned off.
            if (!SO.DifferencesByObject)
            {
                WriteLine("null");
                return;
            }

            var fDi = new StringBuilder();
            fDi.Length = 0;
            fDi.Append("\t\tnew Array(");
            // The first object of a class gets the next free index and an empty caption list, so
            // all objects of that class point to the same captions row.
            if (!ObjClassToDiffCaptionsIndex.ContainsKey(obj.ObjectClass))
            {
                ObjClassToDiffCaptionsIndex[obj.ObjectClass] = alDiffCaptions.Count;
                alDiffCaptions.Add(new ArrayList());
            }
            var dcl = obj.DifferencesList;
            if (dcl.Length > 0)
            {
                var diffCap = (ArrayList)alDiffCaptions[(int)ObjClassToDiffCaptionsIndex[obj.ObjectClass]];
                // The captions are filled only once per class, from the first object that has a
                // non-empty DifferencesList.
                if (diffCap.Count == 0)
                    foreach (DiffCode d in dcl)
                    {
                        diffCap.Add(DiffItem.GetDescription(d));
                    }
                // Writes one 1/0 flag per difference code, in the same order as the captions. For
                // example, three codes where only the second differs, in the class at index 0,
                // give "new Array(0,1,0,0,0)": the flags, then the index twice.
                foreach (DiffCode d in dcl)
                {
                    fDi.Append(obj.Diff.Get(d) ? '1' : '0');
                    fDi.Append(Comma);
                }
            }
            var captionsIndex = ObjClassToDiffCaptionsIndex[obj.ObjectClass].ToString();
            fDi.Append(captionsIndex + Comma + captionsIndex);
            fDi.AppendLine(")");
            Write(fDi.ToString());
        }

        protected override string tdName(IMatchedObject obj, int scriptId)
        {
            const string pattern = "      <td id=\"href\" {0}>{1}</td>";
            string p;
            if (scriptId != -1 && (SO.IncludeScripts || SO.DifferencesByObject))
            {
                // The inner Format keeps "{0}" inside each call and the outer Format fills it with
                // scriptId. For example, with both options on and id 7 the cell gets
                // onclick="ShowScriptDifferences(7);ShowDifferences(7);". An id of -1 gives no
                // handler.
                p = string.Format(string.Format(" onclick=\"{0}{1}\"",
                    SO.IncludeScripts ? "ShowScriptDifferences({0});" : string.Empty,
                    SO.DifferencesByObject ? "ShowDifferences({0});" : string.Empty)
                    , scriptId);
            }
            else
                p = string.Empty;
            return string.Format(pattern, p, WebUtility.HtmlEncode(obj.Name));
        }

        private static string EscapeJsString(string s)
        {
            if (s == null)
                return string.Empty;
            // Backslashes are escaped first so the backslashes added by later replacements are not
            // doubled. Replacing "</" keeps a caption from closing the enclosing script element.
            return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
                .Replace("\r", "\\r").Replace("\n", "\\n").Replace("</", "<\\/");
        }
    }
}
