/*
 * Builds the icon table that the custom tooltip uses to draw edge rows. The constructor fills a
 * dictionary that maps object class names to bitmaps, plus one "Arrow" entry for the arrow drawn
 * between source and target.
 */
using System.Collections.Generic;
using SelsaRen.Common.UI;

namespace DependencyExplorer.View.Styles.TooltipStyle
{
    /// <summary>
    /// One instance is passed to CustomTooltip, which reads DictionaryImages whenever it draws an
    /// edge.
    /// </summary>
    public class TooltipStaticData
    {
        public TooltipStaticData()
        {
            // Fills the dictionary at construction, so lookups work as soon as the object exists.
            Inic();
        }

        /// <summary>
        /// Keys are matched against ObjectClass.ToString() values, so an object class with no entry
        /// here makes the edge tooltip lookup throw.
        /// </summary>
        internal IDictionary<string, System.Drawing.Bitmap> DictionaryImages { get; private set; }

        /// <summary>
        /// Each call replaces the dictionary with a fresh one, so calling it again does not hit
        /// duplicate-key errors from Add.
        /// </summary>
        public void Inic()
        {
            DictionaryImages = new Dictionary<string, System.Drawing.Bitmap>();

            DictionaryImages.Add("Aggregate", Icons.Grid_12.Grid());
            DictionaryImages.Add("ApplicationRole", Icons.Grid_66.Grid());
            DictionaryImages.Add("Assembly", Icons.Grid_68.Grid());
            DictionaryImages.Add("AsymmetricKey", Icons.Grid_70.Grid());
            DictionaryImages.Add("Certificate", Icons.Grid_98.Grid());
            DictionaryImages.Add("ClassMember", Icons.Grid_462.Grid());
            DictionaryImages.Add("Contract", Icons.Grid_159.Grid());
            DictionaryImages.Add("CreateFTIndexStmt", Icons.Grid_139.Grid());
            DictionaryImages.Add("Credential", Icons.Grid_169.Grid());
            DictionaryImages.Add("CustomType", Icons.Grid_208.Grid());
            // DDLTrigger shares its icon with Trigger, and CustomType with UserType.
            DictionaryImages.Add("DDLTrigger", Icons.Grid_722.Grid());
            DictionaryImages.Add("Default", Icons.Grid_212.Grid());
            DictionaryImages.Add("EventNotification", Icons.Grid_232.Grid());
            DictionaryImages.Add("ExternalDataSource", Icons.Grid_341.Grid());
            DictionaryImages.Add("ExternalFileFormat", Icons.Grid_342.Grid());
            DictionaryImages.Add("FulltextCatalog", Icons.Grid_379.Grid());
            DictionaryImages.Add("FulltextStopList", Icons.Grid_380.Grid());
            DictionaryImages.Add("Index", Icons.Grid_416.Grid());
            DictionaryImages.Add("MessageTypeObject", Icons.Grid_465.Grid());
            // Entry for the "None" object class name.
            DictionaryImages.Add("None", Icons.Grid_201.Grid());
            DictionaryImages.Add("PartitionFunction", Icons.Grid_490.Grid());
            DictionaryImages.Add("PartitionScheme", Icons.Grid_491.Grid());
            DictionaryImages.Add("Queue", Icons.Grid_85.Grid());
            DictionaryImages.Add("RemServiceBinding", Icons.Grid_547.Grid());
            DictionaryImages.Add("Role", Icons.Grid_192.Grid());
            DictionaryImages.Add("Route", Icons.Grid_560.Grid());
            DictionaryImages.Add("Rule", Icons.Grid_565.Grid());
            DictionaryImages.Add("Schema", Icons.Grid_575.Grid());
            DictionaryImages.Add("SearchPropertyList", Icons.Grid_599.Grid());
            DictionaryImages.Add("Sequence", Icons.Grid_605.Grid());
            DictionaryImages.Add("Service", Icons.Grid_625.Grid());
            DictionaryImages.Add("Statistics", Icons.Grid_657.Grid());
            DictionaryImages.Add("StoredProc", Icons.Grid_525.Grid());
            DictionaryImages.Add("SymmetricKey", Icons.Grid_673.Grid());
            DictionaryImages.Add("Synonym", Icons.Grid_675.Grid());
            DictionaryImages.Add("Table", Icons.Grid_677.Grid());
            DictionaryImages.Add("Trigger", Icons.Grid_722.Grid());
            DictionaryImages.Add("User", Icons.Grid_747.Grid());
            DictionaryImages.Add("UserFunc", Icons.Grid_691.Grid());
            DictionaryImages.Add("UserType", Icons.Grid_208.Grid());
            DictionaryImages.Add("View", Icons.Grid_536.Grid());
            DictionaryImages.Add("XmlSchemaCollection", Icons.Grid_766.Grid());
            // "Arrow" is not an object class; it is the icon placed between the source and target
            // names.
            DictionaryImages.Add("Arrow", Icons.Grid_471.Grid());
        }
    }
}
