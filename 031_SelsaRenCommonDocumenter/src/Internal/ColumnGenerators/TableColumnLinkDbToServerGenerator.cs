using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Column generator that links a database-level object to a server object; it only works with
    /// an online database context.
    /// </summary>
    internal class TableColumnLinkDbToServerGenerator<T> : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, T>
        where T : class
    {
        #region Public Delegate Definition

        /// <summary>
        /// The out text is the fallback shown when no server object is returned; when one is
        /// returned its qualified name replaces it.
        /// </summary>
        internal delegate ServerObject GetLinkedObject(OnlineDatabaseContext context, T obj, out string text);

        #endregion

        #region Private and protected fields

        private readonly bool generateLink;
        private readonly GetLinkedObject getObject;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnLinkDbToServerGenerator&lt;T&gt;"></see> class with given method delegate and caption.
        /// </summary>
        /// <param name="method">The GetLinkedObject delegate that provides method to retrieve linked object.</param>
        /// <param name="caption">The string value showing column caption.</param>
        public TableColumnLinkDbToServerGenerator(GetLinkedObject method, string caption)
            : this(method, caption, (WidthDescription)null, true) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnLinkDbToServerGenerator&lt;T&gt;"></see> class with given method delegate, caption and column width.
        /// </summary>
        /// <param name="method">The GetLinkedObject delegate that provides method to retrieve linked object.</param>
        /// <param name="caption">The string value showing column caption.</param>
        /// <param name="width">The width of column in document page percentage.</param>
        public TableColumnLinkDbToServerGenerator(GetLinkedObject method, string caption, WidthDescription width)
            : this(method, caption, width, true) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnLinkDbToServerGenerator&lt;T&gt;"></see> class with given method delegate, caption and column width.
        /// </summary>
        /// <param name="method">The GetLinkedObject delegate that provides method to retrieve linked object.</param>
        /// <param name="caption">The string value showing column caption.</param>
        /// <param name="width">The width of column in document page percentage.</param>
        /// <param name="generateLink">If true hyperlink will be generated in column based on provided GetLinkedObject delegate otherwise only text will be generated.</param>
        public TableColumnLinkDbToServerGenerator(GetLinkedObject method, string caption, WidthDescription width, bool generateLink)
            : base(caption, width)
        {
            // A null delegate is allowed and makes every cell empty.
            getObject = method;
            // False writes the qualified name as text even when the server object was resolved.
            this.generateLink = generateLink;
        }

        #endregion

        #region Construction continued

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnLinkDbToServerGenerator&lt;T&gt;"></see> class with given method delegate and caption.
        /// </summary>
        /// <param name="method">The GetLinkedObject delegate that provides method to retrieve linked object.</param>
        /// <param name="caption">The string value showing column caption.</param>
        /// <param name="generateLink">If true hyperlink will be generated in column based on provided GetLinkedObject delegate otherwise only text will be generated.</param>
        public TableColumnLinkDbToServerGenerator(GetLinkedObject method, string caption, bool generateLink)
            : this(method, caption, (WidthDescription)null, generateLink) { }

        #endregion

        #region TableColumnGenerator<object> implementation

        /// <summary>
        /// Inserts data in desire cell in a column
        /// </summary>
        /// <param name="generator">The generator which work with writing document</param>
        /// <param name="context">The context</param>
        /// <param name="obj">The table column object</param>
        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, T obj)
        {
            if (generator == null) throw new ArgumentNullException(nameof(generator));

            // Offline contexts cannot reach the server, so the cell is left empty instead of
            // throwing.
            OnlineDatabaseContext scripting = context as OnlineDatabaseContext;
            if (scripting == null) return;

            string text;
            if (getObject != null)
            {
                ServerObject reference = getObject(scripting, obj, out text);
                if (reference != null)
                {
                    // The text from the delegate is overwritten, so the cell always shows the name
                    // in the format the options ask for.
                    text = reference.GetQualifiedName(generator.Options);
                    if (generateLink)
                        generator.InsertHyperlink(text, scripting.Server, reference);
                    else
                        generator.Write(text);
                }
                else
                {
                    // Empty fallback text writes nothing, so the cell stays blank.
                    if (!string.IsNullOrEmpty(text))
                        generator.Write(text);
                }
            }
        }

        #endregion
    }
}
