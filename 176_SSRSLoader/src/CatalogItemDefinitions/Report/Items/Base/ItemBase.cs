/*
 * Serves as the base for report items in a definition tree. Common RDL elements such as position,
 * size, labels and bookmark are read straight from the item's XML on each access, and a parent
 * link joins the items into a tree. Border and background image are built lazily through abstract
 * factory methods that each schema-specific subclass supplies. Child items are found by scanning
 * the subtree for ReportItems and AltReportItems containers and passing each child element to the
 * report item factory, with this item as parent.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Items.Base
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using SSRSLoader.CatalogItemDefinitions.Report.Base;
    using SSRSLoader.Factories;
    using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Details.Common;
    using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using SSRSLoader.CatalogItemDefinitions.Report.Details.Common;
    using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
    using SSRSLoader.Extensions;

    public abstract class ItemBase : ItemContainerBase, IItem
    {
        private readonly Lazy<BackgroundImage> m_backgroundImage;

        private readonly Lazy<Border> m_border;

        /// <summary>
        /// Returns null here. Subclasses that carry a style model override it.
        /// </summary>
        public virtual string BackgroundColor => null;

        public IBackgroundImage BackgroundImage => m_backgroundImage.Value;

        public IBorder Border => m_border.Value;

        /// <summary>
        /// These properties are read from the XML again on every get and kept as unparsed strings,
        /// so a size keeps whatever unit text it was written with. Null is passed as the fallback.
        /// </summary>
        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName", null);

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput", null);

        public string DocumentMapLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "DocumentMapLabel", null);

        public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height", null);

        public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + "Label", null);

        public string Left => Definition.ElementValueRawSafe(DefinitionNamespace + "Left", null);

        public string RepeatWith => Definition.ElementValueRawSafe(DefinitionNamespace + "RepeatWith", null);

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip", null);

        public string Top => Definition.ElementValueRawSafe(DefinitionNamespace + "Top", null);

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width", null);

        public string Bookmark => Definition.ElementValueRawSafe(DefinitionNamespace + "Bookmark", null);

        /// <summary>
        /// Requires a Name attribute. XElement.Attribute returns null when the attribute is absent,
        /// and reading Value then throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public IItem Parent { get; }

        /// <summary>
        /// The value is parsed with int.Parse, and 0 is passed as the fallback.
        /// </summary>
        public int ZIndex => Definition.ElementValueSafe(DefinitionNamespace + "ZIndex", int.Parse, 0);

        protected ItemBase(Context context, ICatalogItem host, XElement definition, IItem parent) : base(context, host, definition)
        {
            Parent = parent;
            m_border = new Lazy<Border>(GetBorder);
            m_backgroundImage = new Lazy<BackgroundImage>(GetBackgroundImage);
        }

        protected abstract BackgroundImage GetBackgroundImage();

        protected override IEnumerable<ItemBase> GetItems()
        {
            // Descendants searches the whole subtree, not only direct children. Every child
            // element of each matching container becomes one item. For example, a ReportItems
            // container holding a Textbox and a Line yields two items, and matches for ReportItems
            // are listed before those for AltReportItems. ToArray fixes the result as a snapshot
            // of newly constructed objects on each call.
            return s_allItemContainingElementsNames
                .SelectMany(n => Definition.Descendants(DefinitionNamespace + n))
                .SelectMany(el => el.Elements())
                .Select(e => ReportItemDefinitionFactory.Construct(Context, Host, e, this))
                .ToArray();
        }

        private static string[] s_allItemContainingElementsNames = 
        {
            "ReportItems",
            "AltReportItems"
        };

        protected abstract Border GetBorder();
    }
}
