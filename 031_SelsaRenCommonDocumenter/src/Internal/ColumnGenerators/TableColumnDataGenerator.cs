using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Plain text column: writes whatever string the delegate returns for the object.
    /// </summary>
    internal class TableColumnDataGenerator<ContextType, T> : TableColumnGenerator<ContextType, T>
        where ContextType : class
        where T : class
    {
        #region Public Delegate Definition
        internal delegate string GetStringData(ContextType context, T obj);
        internal delegate string GetStringDataSimple(T obj);
        #endregion

        #region Private and protected fields
        /// <summary>
        /// Always set by the constructors; the simple constructors wrap simpleMethod so
        /// InsertDataInCell makes a single call.
        /// </summary>
        protected readonly GetStringData method;
        protected readonly GetStringDataSimple simpleMethod;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the TableColumnDataGenerator class with delegate and caption
        /// </summary>
        public TableColumnDataGenerator(GetStringData method, string caption) : this(method, caption, (WidthDescription)null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the TableColumnDataGenerator class with delegate, caption and width
        /// </summary>
        public TableColumnDataGenerator(GetStringData method, string caption, WidthDescription width) : base(caption, width)
        {
            this.method = method;
        }
        /// <summary>
        /// Initializes a new instance of the TableColumnDataGenerator class with method delegate and caption
        /// </summary>
        public TableColumnDataGenerator(GetStringDataSimple method, string caption) : this(method, caption, (WidthDescription)null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the TableColumnDataGenerator class with method delegate, caption and width
        /// </summary>
        public TableColumnDataGenerator(GetStringDataSimple method, string caption, WidthDescription width) : base(caption, width)
        {
            this.simpleMethod = method;
            // Wrapping lets a delegate that ignores the context share one code path with the
            // delegates that use it.
            this.method = GetDataFromSimpleMethod;
        }
        #endregion

        #region TableColumnGenerator<object> implementation
        /// <summary>
        /// Generates data for given object
        /// </summary>
        /// <param name="generator">Document generator</param>
        /// <param name="context">Scripting context</param>
        /// <param name="obj">Sql object</param>
        public override void InsertDataInCell(DocumentGenerator generator, ContextType context, T obj)
        {
            if (generator == null) throw new ArgumentNullException(nameof(generator));
            // Objects whose ToString gives this exact type name are inserted as HTML extended
            // property text, not plain text. A type that overrides ToString never matches.
            if (((object)obj).ToString() == "SelsaRen.Common.Scripting.SqlExProperty")
            {
                generator.InsertHtmlExtProp(method(context, obj));
            }
            else
            {
                generator.Write(method(context, obj));
            }
        }

        private string GetDataFromSimpleMethod(ContextType context, T obj)
        {
            return simpleMethod(obj);
        }
        #endregion
    }

    /// <summary>
    /// Shorthand for the common case of a database context.
    /// </summary>
    internal class TableColumnDataGenerator<T> : TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, T> where T : class
    {
        internal TableColumnDataGenerator(GetStringData method, string caption)
            : base(method, caption)
        {
        }

        internal TableColumnDataGenerator(GetStringData method, string caption, WidthDescription width)
            : base(method, caption, width)
        {
        }

        internal TableColumnDataGenerator(GetStringDataSimple method, string caption)
            : base(method, caption)
        {
        }

        internal TableColumnDataGenerator(GetStringDataSimple method, string caption, WidthDescription width)
            : base(method, caption, width)
        {
        }
    }
}
