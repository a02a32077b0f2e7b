/*
 * Decides, per compared catalog object, a boolean from a per-collection filter of difference
 * codes, and converts that filter to and from an XML string. The XML setter rebuilds the filter
 * from the codes that apply to the collection's object class at a stated compatibility level, so
 * the filter's result depends on the level and the object class in effect when it was loaded.
 * CheckFilter and the getter both read CurrentProject options.
 */
using System;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine.Db
{
	/// <summary>
	/// Structures collection
	/// </summary>
	internal class StructureCollection : MatchedObjectsCollection, IStructureCollection
	{
		/// <summary>
		/// Differences filter object for current collection
		/// </summary>
		public DiffItem DifferencesFilter { get; set; } = new DiffItem(true);

        /// <summary>
        /// Default constructor
        /// </summary>
        public StructureCollection()
        {

        }
        /// <summary>
        /// Constructor
        /// </summary>
        internal StructureCollection(string caption) : base(caption) { }
        /// <summary>
        /// Indicates if an object is filtered out from the collection
        /// </summary>
        public bool CheckFilter(CatalogObject obj)
		{
			if (obj.Compared && obj.Different)
			{
                // Scans bit positions in order and stops at the first one set in both the filter
                // and the object's differences.
                for (int i = 0; i < DifferencesFilter.Length; i++)
                {
                    if (DifferencesFilter[i] && obj.Diff[i])
					{
                        // A shared difference yields the inverse of TreatFilterAsExclude; with
                        // exclude mode off, the result is true.
                        return !CurrentProject.Options.CommonGeneral.TreatFilterAsExclude;
                    }
				}
                // No shared difference yields the mode flag itself, so the two outcomes swap when
                // exclude mode is toggled.
                return CurrentProject.Options.CommonGeneral.TreatFilterAsExclude;
            }
			// Objects not compared, or compared with no differences, always return true regardless
			// of the filter.
			return true;
        }

        /// <summary>
        /// Returns compatibility diff-items for current collection depending on compatibility level.
        /// </summary>
        public DiffItem Differences => DiffItem.SqlObjClassToDiffItem(this.ObjectClass, CurrentProject == null ? ScriptCompatibilityLevel.SQL2005 : CurrentProject.ComparisonCompatibilityLevel);

		/// <summary>
		/// Gets or sets differences filter item in XML format
		/// </summary>
		public string DifferencesFilterAsXml
		{
			get
			{
                StringBuilder result = new StringBuilder("");
                // Object class is written as ulong and compatibility as int, matching how the
                // setter parses them back.
                result.AppendFormat("<DiffFilter ObjectClass=\"{0}\" Compatibility=\"{1}\">\r\n", (ulong)this.ObjectClass, (int)CurrentProject.ComparisonCompatibilityLevel);
                foreach (DiffCode diffCode in DifferencesFilter.Get())
                {
                    // Each active code is written with its name and numeric value; the setter
                    // reads only Value.
                    result.AppendFormat("\t<DiffCode Name=\"{0}\" Value=\"{1}\" />\r\n", diffCode, (uint)diffCode);
                }
                result.Append("</DiffFilter>");
                return result.ToString();
            }
            set
            {
                // Null or empty input leaves the current filter unchanged.
                if (String.IsNullOrEmpty(value))
                    return;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(value);
                // A missing Compatibility attribute falls back to SQL2000.
                ScriptCompatibilityLevel compatibilityLevel = (ScriptCompatibilityLevel)(doc.DocumentElement.HasAttribute("Compatibility") ? Int32.Parse(doc.DocumentElement.GetAttribute("Compatibility")) : (int)ScriptCompatibilityLevel.SQL2000);
                DifferencesFilter.SetAll(true);
                // All bits are set, then only the codes valid for this class and level are
                // cleared, so codes outside that set stay true.
                foreach( var diffCode in DiffItem.SqlObjClassToDiffItem(this.ObjectClass, compatibilityLevel ).Get())
                {
                    DifferencesFilter.Set(diffCode, false);
                }
                foreach (XmlElement node in doc.DocumentElement.ChildNodes)
				{
					if (node.HasAttribute("Value"))
					{
						uint d = UInt32.Parse(node.GetAttribute("Value"));
						// Each listed Value re-enables its code.
						DifferencesFilter.Set((DiffCode)d, true);
					}
				}
			}
		}

        /// <summary>
		/// Param for loaded flag
		/// </summary>
		public void SetLoaded(bool value)
		{
			// Only assigns reloaded; nothing else changes.
			reloaded = value;
		}
    }
}
