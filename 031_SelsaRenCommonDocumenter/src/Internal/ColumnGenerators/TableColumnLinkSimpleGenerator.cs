using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Column generator for links that need no context, for example external addresses returned by
    /// the delegate.
    /// </summary>
    internal class TableColumnLinkSimpleGenerator<T> : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, T> where T : class
    {
        #region Public Delegate Definition

        /// <summary>
        /// Returns the link of the object and its text
        /// </summary>
        internal delegate string GetObjectLink(T obj, out string text);

        #endregion

        #region Private and protected fields

        private readonly GetObjectLink getLink;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the TableColumnLinkSimpleGenerator class with given link generator delegate and caption
        /// </summary>
        /// <param name="method">The link generator delegate</param>
        /// <param name="caption">The string value showing column caption</param>
        public TableColumnLinkSimpleGenerator(GetObjectLink method, string caption) : this(method, caption, (WidthDescription)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the TableColumnLinkSimpleGenerator class with given link generator delegate, caption and width
        /// </summary>
        /// <param name="method">The link generator delegate</param>
        /// <param name="caption">The string value showing column caption</param>
        /// <param name="width">The percentage of page width occupied by the column</param>
        public TableColumnLinkSimpleGenerator(GetObjectLink method, string caption, WidthDescription width) : base(caption, width)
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
            // A null delegate leaves the cell empty.
            if (getLink == null) return;

            string text;
            string link = getLink(obj, out text);
            // An empty link writes the text as it is; unlike the other generators there is no
            // empty-text check, so null text reaches Write.
            if (string.IsNullOrEmpty(link))
            {
                generator.Write(text);
                return;
            }
            generator.InsertHyperlink(text, link);
        }

        #endregion
    }
}
