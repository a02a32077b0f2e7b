using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Text Link column generator
    /// </summary>
    internal class TableColumnTextLinkGenerator<T> : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, T> where T : class
    {
        #region Public Delegate Definition

        /// <summary>
        /// Returns link information for the specified object
        /// </summary>
        /// <param name="scripting">The scripting context</param>
        /// <param name="obj">Object requesting description</param>
        /// <param name="text">Description of the object</param>
        /// <returns>The link belongs to given object</returns>
        internal delegate string GetLink(IDatabaseDatasource scripting, T obj, out string text);

        #endregion

        #region Private and protected fields

        /// <summary>
        /// Returns the link target and fills the display text through the out parameter.
        /// </summary>
        private readonly GetLink getLink;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the TableColumnTextLinkGenerator class with given link generator delegate and caption
        /// </summary>
        /// <param name="method">The link generator delegate</param>
        /// <param name="caption">The string value showing column caption</param>
        public TableColumnTextLinkGenerator(GetLink method, string caption) : this(method, caption, (WidthDescription)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the TableColumnTextLinkGenerator class with given link generator delegate, caption and width
        /// </summary>
        /// <param name="method">The link generator delegate</param>
        /// <param name="caption">The string value showing column caption</param>
        /// <param name="width">The percentage of page width occupied by the column</param>
        public TableColumnTextLinkGenerator(GetLink method, string caption, WidthDescription width) : base(caption, width)
        {
            getLink = method;
        }

        #endregion

        #region TableColumnGenerator<object> implementation

        /// <summary>
        /// Generates a link based on the data
        /// </summary>
        /// <param name="generator">The generator which work with writing document</param>
        /// <param name="context">The context</param>
        /// <param name="obj">The table column object</param>
        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, T obj)
        {
            if (generator == null) throw new ArgumentNullException(nameof(generator));

            // A null delegate leaves the cell empty.
            if (getLink == null) return;

            string text;
            // The delegate gets the database data source, not the context; the context is used
            // only when inserting the hyperlink.
            string link = getLink(context.Database, obj, out text);
            // Empty text writes nothing even when a link exists, since a hyperlink needs visible
            // text.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            if (!string.IsNullOrEmpty(link))
            {
                generator.InsertHyperlink(text, context, link);
            }
            else
            {
                generator.Write(text);
            }
        }
        #endregion
    }
}
