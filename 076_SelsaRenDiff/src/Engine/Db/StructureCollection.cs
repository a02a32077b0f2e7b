using System.Xml;
using System.Text;
using SelsaRen.Common.CommonLib;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Common.Scripting;


namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Contains a list of structures
    /// </summary>
    internal class StructureCollection : MatchedObjectsCollection, IStructureCollection
    {
        private DiffItem differencesFilter = new DiffItem(true);

        public StructureCollection()
            : base()
        {
        }

        internal StructureCollection(string caption)
            : base(caption)
        {

        }

        /// <summary>
        /// Gets the diffs property of compared objects as bit masks
        /// </summary>
        public DiffItem Differences
        {
            get
            {
                // With no current project, the available diff codes fall back to the SQL Server
                // 2005 compatibility level.
                return DiffItem.SqlObjClassToDiffItem(ObjectClass,
                    CurrentProject == null ? ScriptCompatibilityLevel.Sql2005 : CurrentProject.ComparisonCompatibilityLevel);
            }
        }

        /// <summary>
        /// Gets/Sets the diffs property of compared objects used as filter for objects
        /// </summary>
        public DiffItem DifferencesFilter
        {
            get { return differencesFilter; }
            set { differencesFilter = value; }
        }

        /// <summary>
        /// Check if object has any diff from diffs filter
        /// </summary>
        /// <param name="obj">Matched catalog object</param>
        /// <returns>
        /// True if object is not compared or not different, if it has a diff from diffs filter and the filter is not treated as exclude,
        /// or if it has no diff from diffs filter and the filter is treated as exclude.
        /// False otherwise
        /// </returns>
        public bool CheckFilter(CatalogObject obj)
        {
            // Objects that were not compared, or compared equal, always pass, whatever the filter
            // and the exclude option hold.
            if (obj.Compared && obj.Different)
            {
                for (int i = 0; i < differencesFilter.Length; i++)
                {
                    // The first bit set in both the filter and the object's diff decides the
                    // result; with exclude on, such an object is hidden.
                    if (differencesFilter[i]  && obj.Diff[i])
                        return CurrentProject.Options.CommonGeneral.TreatFilterAsExclude ? false : true;
                }

                // No shared bit: the object passes only when the filter is treated as exclude.
                return (CurrentProject.Options.CommonGeneral.TreatFilterAsExclude) ? true : false;
            }
            return true;
        }

        /// <summary>
        /// Gets/Sets diffs property of compared objects used as filter for objects as xml string
        /// </summary>
        public string DifferencesFilterAsXml
        {
            get
            {
                StringBuilder diffsXml = new StringBuilder("");
                // The object class and compatibility level are written as numbers so the setter
                // can rebuild the set of codes that applied when this was saved.
                diffsXml.AppendFormat("<DiffFilter ObjectClass=\"{0}\" Compatibility=\"{1}\">\r\n", (ulong)ObjectClass, (int)CurrentProject.ComparisonCompatibilityLevel);
                foreach (DiffCode item in this.DifferencesFilter.Get())
                {
                    // Only the numeric Value is read back on load; Name is there for readability.
                    diffsXml.AppendFormat("\t<DiffCode Name=\"{0}\" Value=\"{1}\" />\r\n", item, (uint)item);
                }
                diffsXml.Append("</DiffFilter>");

                return diffsXml.ToString();
            }
            set
            {
                // A null or empty string leaves the current filter unchanged.
                if (string.IsNullOrEmpty(value)) return;

                // Process the XML
                XmlDocument diffsFilterDoc = new XmlDocument();
                // External entities and DTDs are not resolved while loading the XML.
                diffsFilterDoc.XmlResolver = null;
                diffsFilterDoc.LoadXml(value);

                // Get compatibility for sql object
                ScriptCompatibilityLevel compatibilityLevel = (diffsFilterDoc.DocumentElement.HasAttribute("Compatibility") ? (ScriptCompatibilityLevel)int.Parse(diffsFilterDoc.DocumentElement.GetAttribute("Compatibility")) : ScriptCompatibilityLevel.Sql2005);

                // Start with every bit on, then clear the codes valid for this class at the saved
                // level; codes outside that set stay on, and of the valid ones only those listed
                // in the XML end up on.
                DifferencesFilter.SetAll(true);

                foreach (DiffCode diff in DiffItem.SqlObjClassToDiffItem(ObjectClass, compatibilityLevel).Get())
                {
                    DifferencesFilter.Set(diff, false);
                }

                // Every child node is cast to XmlElement, so comments or text inside DiffFilter
                // would throw here.
                foreach (XmlElement item in diffsFilterDoc.DocumentElement.ChildNodes)
                {
                    if (item.HasAttribute("Value"))
                    {
                        // A missing or non-numeric Value makes uint.Parse throw, and the filter is
                        // then left partly rebuilt.
                        uint val = uint.Parse(item.GetAttribute("Value"));
                        DifferencesFilter.Set((DiffCode)val, true);
                    }
                }
            }
        }

        public void SetLoaded(bool value)
        {
            this.reloaded = value;
        }
    }
}
