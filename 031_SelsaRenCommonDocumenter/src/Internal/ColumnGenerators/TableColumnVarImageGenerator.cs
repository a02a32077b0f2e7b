/*
 * Renders a cell as an image chosen per row by a delegate, and can wrap cells in a style.
 * InsertDataInCell calls the GetImageType delegate with the context and row object and inserts the
 * resulting image. Any exception, including one from a null delegate, produces ImageType.None
 * instead. When the style is not StyleTypes.Unknown, SetFormat saves the generator's style and
 * applies this one, and RestoreFormat restores it, so the two are meant to be called as a pair.
 * The one-parameter class fixes the context to the database context.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using System;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnVarImageGenerator<T> : TableColumnVarImageGenerator<IDatabaseContext<IDatabaseDatasource>, T>
        where T : class
    {
        public TableColumnVarImageGenerator(GetImageTypeDelegate getImageType, string caption, StyleTypes styleType, WidthDescription width)
            : base(getImageType, caption, styleType, width)
        {
        }
        
        public TableColumnVarImageGenerator(GetImageTypeDelegate getImageType, string caption, WidthDescription width)
            : base(getImageType, caption, width)
        {
        }

        public TableColumnVarImageGenerator(GetImageTypeDelegate getImageType, string caption, WidthDescription width, StyleTypes styleType)
            : base(getImageType, caption, styleType, width)
        {
        }

        public TableColumnVarImageGenerator(GetImageTypeDelegate getImageType, string caption, StyleTypes styleType)
            : base(getImageType, caption, styleType)
        {
        }
    }

    internal class TableColumnVarImageGenerator<ContextType, T> : TableColumnGenerator<ContextType, T>
        where ContextType : class
        where T : class
    {
        /// <summary>
        /// Computes the image for one row from the context and the row object.
        /// </summary>
        internal delegate ImageType GetImageTypeDelegate(ContextType type, T obj);

        /// <summary>
        /// Only the constructors that take a style set this; the width-only constructor leaves it
        /// at the enum's default value.
        /// </summary>
        private readonly StyleTypes styleType;

        public TableColumnVarImageGenerator(GetImageTypeDelegate getImageType, string caption, StyleTypes styleType, WidthDescription width)
            : base(caption, width)
        {
            this.GetImageType = getImageType;
            this.styleType = styleType;
        }

        public TableColumnVarImageGenerator(GetImageTypeDelegate getImageType, string caption, WidthDescription width)
            : base(caption, width)
        {
            this.GetImageType = getImageType;
        }

        public TableColumnVarImageGenerator(GetImageTypeDelegate getImageType, string caption, StyleTypes styleType)
            : base(caption, null)
        {
            this.GetImageType = getImageType;
            this.styleType = styleType;
        }
        /// <summary>
        /// Settable so subclasses can pass null to the base constructor and assign their own
        /// instance method here afterward, since a constructor initializer cannot refer to the
        /// instance being built.
        /// </summary>
        public GetImageTypeDelegate GetImageType { get; set; }

        public override void InsertDataInCell(DocumentGenerator generator, ContextType context, T obj)
        {
            try
            {
                // The delegate's result is inserted directly, whatever image value it returns.
                generator.InsertImage(GetImageType(context, obj));
            }
            catch (Exception)
            {
                // Catches every exception type, so a failing lookup for one row renders
                // ImageType.None and the rest of the table is still written.
                generator.InsertImage(ImageType.None);
            }
        }

        public override void RestoreFormat(DocumentGenerator generator)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            // Uses the same check as SetFormat, so a restore happens only where a save happened.
            if (styleType != StyleTypes.Unknown)
            {
                generator.RestoreStyle();
            }
        }

        public override void SetFormat(DocumentGenerator generator)
        {
            if (styleType != StyleTypes.Unknown)
            {
                // The style is saved before the new one is set, so RestoreFormat can bring back
                // the previous style.
                generator.SaveStyle();
                generator.SetStyle(styleType);
            }
        }
    }
}
