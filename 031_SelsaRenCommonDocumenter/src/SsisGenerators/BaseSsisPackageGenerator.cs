using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.Ssis;
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.Documenter.SsisGenerators
{
    /// <summary>
    ///     Base generator
    /// </summary>
    internal abstract class BaseSsisPackageGenerator : Generator
    {
        /// <summary>
        ///     Comparison function for properties, by name
        /// </summary>
        private class PropertyNameComparer : IComparer<Property>
        {
            /// <summary>
            ///     Comparer function.
            /// </summary>
            /// <param name="x">First element to compare.</param>
            /// <param name="y">Second element to compare.</param>
            public int Compare(Property x, Property y)
            {
                // Null entries are rejected rather than ordered, so sorting a list that contains
                // null throws.
                if (x == null)
                {
                    throw new ArgumentNullException(nameof(x));
                }
                if (y == null)
                {
                    throw new ArgumentNullException(nameof(y));
                }
                // Culture-sensitive ordering, so the property order can differ between machines
                // with different current cultures.
                return string.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
            }
        }

        /// <summary>
        /// Orders elements by name with culture-sensitive comparison; used only when a list asks
        /// for sorting.
        /// </summary>
        private class SsisElementComparerByName : IComparer<SsisElement>
        {
            /// <summary>
            ///     Performs element-wide comparison of ssis elements.
            /// </summary>
            /// <param name="x">First ssis element to compare.</param>
            /// <param name="y">Second ssis element to compare.</param>
            public int Compare(SsisElement x, SsisElement y)
            {
                if (x == null)
                {
                    throw new ArgumentNullException(nameof(x));
                }
                if (y == null)
                {
                    throw new ArgumentNullException(nameof(y));
                }
                // Elements with equal names compare as 0, and List.Sort is not stable, so their
                // relative order is not guaranteed.
                return string.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
            }
        }

        /// <summary>
        ///     Context
        /// </summary>
        protected SsisPackageContext context;

        /// <summary>
        ///     Construct an ssis package generator
        /// </summary>
        internal BaseSsisPackageGenerator(SsisPackageContext context)
        {
            this.context = context;
        }

        /// <summary>
        ///     The context to use
        /// </summary>
        public SsisPackageContext Context
        {
            get { return context; }
            set { context = value; }
        }

        /// <summary>
        ///     Generate a list of elements
        /// </summary>
        protected List<SsisElement> GenerateElementList(DocumentGenerator generator, IEnumerable<SsisElement> elements)
        {
            // Default overload: shows the type column, sorts by name, and reports an empty list
            // with its own message.
            return GenerateElementList(generator, "Elements", "No elements exist", true, true, elements);
        }

        /// <summary>
        ///     Generate a list of elements
        /// </summary>
        protected List<SsisElement> GenerateElementList(DocumentGenerator generator, string caption,
            IEnumerable<SsisElement> elements)
        {
            //Generate a caption
            generator.InsertHtml("<h2>" + caption + "</h2>");

            // The caption is written as its own h2 and an empty header is passed on, so the table
            // carries no second caption; no type column and no sorting.
            return GenerateElementList(generator, string.Empty, "No items exist", false, false, elements);
        }

        /// <summary>
        ///     Generate a list of elements
        /// </summary>
        protected List<SsisElement> GenerateElementList(DocumentGenerator generator, string caption, bool needSort,
            IEnumerable<SsisElement> elements)
        {
            // Unlike the captioned overload, the caption becomes the table header and no h2 is
            // written.
            return GenerateElementList(generator, caption, "No items exist", false, needSort, elements);
        }

        /// <summary>
        ///     Generate the properties for a given generator and element
        /// </summary>
        protected void GenerateElementProperties(DocumentGenerator generator, SsisElement element)
        {
            //Create a new table description
            var description = new TableDescription<SsisPackageContext, Property>();

            //Set caption
            description.Header = "Properties";

            //No showing the caption
            description.ShowCount = false;

            //Set the body sytle
            description.BodyTableStyle = StyleTypes.PropertyTable;

            //Set the table size
            description.TableWidth = new WidthDescription(100, true);

            //Add a column description for the name
            description.Columns.Add(
                new TableColumnDataGenerator<SsisPackageContext, Property>(
                    new TableColumnDataGenerator<SsisPackageContext, Property>.GetStringDataSimple(
                        DelegateHelper.GetPropertyName), Resources.NAME_COLUMN_CAPTION,
                    new WidthDescription(30, true)));

            //Add a column description for the value
            description.Columns.Add(
                new TableColumnDataGenerator<SsisPackageContext, Property>(
                    new TableColumnDataGenerator<SsisPackageContext, Property>.GetStringDataSimple(
                        DelegateHelper.GetPropertyValue), "Value"));

            //Create a new list of properties
            var properties = new List<Property>(element.Properties.Count);

            //Populate the list of properties
            foreach (var pair in element.Properties)
            {
                //Skip the design time properties
                if (pair.Key == "DesignTimeProperties")
                {
                    // Design-time properties are left out of the table; the package generator
                    // reads the same key to decide whether to draw the diagram.
                    continue;
                }

                //Highlight SQL statements
                if (pair.Key == "SqlStatementSource" ||
                    (element.Name == "SqlStatementSource" && pair.Key == "Expression"))
                {
                    //Add the property, with a highlighted value
                    properties.Add(new Property(pair.Value.Name, pair.Value.Type,
                        GetSqlScript(generator, (string)pair.Value.Value, ActiproSoftware.SyntaxEditor.HtmlExportType.RangeAsFragment)));
                }
                else
                {
                    //Add the property as is
                    properties.Add(pair.Value);
                }
            }

            //Sort the properties
            properties.Sort(new PropertyNameComparer());

            //Generate an table using
            TableGenerator<SsisPackageContext, Property>.GenerateTable(generator, this.context, properties,
                description);
        }

        /// <summary>
        ///     Generate a list of elements
        /// </summary>
        private List<SsisElement> GenerateElementList(DocumentGenerator generator, string caption, string onEmptyList,
            bool showType, bool needSort, IEnumerable<SsisElement> elements)
        {
            //Create a new table description
            var description = new TableDescription<SsisPackageContext, SsisElement>();

            //Set caption
            description.Header = caption;

            //No showing the caption
            description.ShowCount = false;

            //On empty list text
            description.OnEmptyList = onEmptyList;

            //Set the body sytle
            description.BodyTableStyle = StyleTypes.PropertyTable;

            //Add a column description for the name
            description.Columns.Add(
                new TableColumnLinkSsisElementGenerator<SsisElement>(
                    new TableColumnLinkSsisElementGenerator<SsisElement>.GetLinkedSsisElement(
                        DelegateHelper.GetSelf), Resources.NAME_COLUMN_CAPTION));

            //Add a column description for the description
            description.Columns.Add(
                new TableColumnDataGenerator<SsisPackageContext, SsisElement>(
                    new TableColumnDataGenerator<SsisPackageContext, SsisElement>.GetStringDataSimple(
                        DelegateHelper.GetSsisElementDescription), "Description", new WidthDescription(50, true)));

            // Only the default overload turns this on, so titled lists show name and description
            // only.
            if (showType)
            {
                //Add a column description for the type
                description.Columns.Add(
                    new TableColumnDataGenerator<SsisPackageContext, SsisElement>(
                        new TableColumnDataGenerator<SsisPackageContext, SsisElement>.GetStringDataSimple(
                            DelegateHelper.GetSsisElementType), "Type"));
            }

            //Create sorted list of elements if needed
            List<SsisElement> sortedElements = null;
            // Sorting works on a copy, so the caller's sequence keeps its order.
            if (needSort)
            {
                sortedElements = new List<SsisElement>(elements);
                // Throws if the sequence holds a null element.
                sortedElements.Sort(new SsisElementComparerByName());
            }

            //Generate a table with the HTML enables
            return TableGenerator<SsisPackageContext, SsisElement>.GenerateTable(generator, context, sortedElements?? elements,
                description);
        }
    }
}
