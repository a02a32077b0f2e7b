/*
 * Renders a boolean for each row as a checked or unchecked checkbox image. Two predicate shapes
 * are accepted: one that takes the context and the row object, and a simpler one that takes only
 * the row object. The simpler one is adapted by storing it and pointing the full predicate at
 * GetImageTypeMethodSimple. Every constructor passes null as the image delegate to the base and
 * then installs GetImageTypeMethod. The base turns any exception from the predicate into
 * ImageType.None.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnYesNoGenerator<ContextType, T> : TableColumnVarImageGenerator<ContextType, T>
        where ContextType : class
        where T : class
    {
        internal delegate bool GetBooleanValue(ContextType context, T obj);
        internal delegate bool GetBooleanValueSimple(T obj);

        /// <summary>
        /// Every constructor sets this, either to the caller's two-argument predicate or to the
        /// adapter over methodSimple, so GetImageTypeMethod has a single call path.
        /// </summary>
        private readonly GetBooleanValue method;
        /// <summary>
        /// Set only by the constructors that take the one-argument predicate; otherwise it stays
        /// null and is never called.
        /// </summary>
        private readonly GetBooleanValueSimple methodSimple;
        
        public TableColumnYesNoGenerator(GetBooleanValue method, string caption) : base(null, caption, (WidthDescription)null)
        {
            this.method = method;
            this.GetImageType = GetImageTypeMethod;
        }

        public TableColumnYesNoGenerator(GetBooleanValue method, string caption, WidthDescription width) : this(method, caption, StyleTypes.Unknown, width)
        {
        }

        public TableColumnYesNoGenerator(GetBooleanValue method, string caption, StyleTypes styleTypes) : this(method, caption, styleTypes, null)
        {
        }
        public TableColumnYesNoGenerator(GetBooleanValue method, string caption, StyleTypes styleTypes, WidthDescription width) : base(null, caption, styleTypes, width)
            {
            this.method = method;
            this.GetImageType = GetImageTypeMethod; 
        }

        public TableColumnYesNoGenerator(GetBooleanValueSimple method, string caption) : base(null, caption, (WidthDescription)null)
        {
            this.methodSimple = method;
            // Adapts the one-argument predicate to the two-argument shape that GetImageTypeMethod
            // calls.
            this.method = GetImageTypeMethodSimple;
            // Assigned after the base constructor runs, because a base-constructor call cannot
            // refer to an instance method.
            this.GetImageType = GetImageTypeMethod;
        }

        public TableColumnYesNoGenerator(GetBooleanValueSimple method, string caption, WidthDescription width) : this(method, caption, StyleTypes.Unknown, width)
        {
        }

        public TableColumnYesNoGenerator(GetBooleanValueSimple method, string caption, StyleTypes styleTypes) : this(method, caption, styleTypes, null)
        {
        }
        public TableColumnYesNoGenerator(GetBooleanValueSimple method, string caption, StyleTypes styleTypes, WidthDescription width) : base(null, caption, styleTypes, width)
            {
            this.methodSimple = method;
            this.method = GetImageTypeMethodSimple;
            this.GetImageType = GetImageTypeMethod;
        }

        /// <summary>
        /// True gives CheckboxChecked and false gives CheckboxUnchecked. For example, a predicate
        /// that is true for one row and false for the next yields a checked box and then an
        /// unchecked one.
        /// </summary>
        private ImageType GetImageTypeMethod(ContextType context, T obj)
        {
            if (method(context, obj))
            {
                return ImageType.CheckboxChecked;
            }
            return ImageType.CheckboxUnchecked;
        }

        /// <summary>
        /// Drops the context and forwards the row object to the stored one-argument predicate.
        /// </summary>
        private bool GetImageTypeMethodSimple(ContextType context, T obj)
        {
            return methodSimple(obj);
        }
    }
}
