/*
 * Wraps either a parsed object or a plain dependency as a node in ordering, together with mutable
 * sort state: weights and entered and sorted flags. Object prefers the parsed object and otherwise
 * falls back to the wrapped dependency. ObjectType is None when there is no parsed object.
 * Wrapping a plain dependency starts with EnabledSort set to true, while wrapping a parsed object
 * starts with it false.
 */
namespace SelsaRen.Common.Dependency
{
    internal class OrderParsedObject
    {
        #region Public properties

        public int DependencyWeight
        {
            get;
            set;
        }

        public bool EnabledSort
        {
            get;
            set;
        }

        public int InitDependencyWeight
        {
            get;
            set;
        }

        public bool ISEntered { get; set; }

        public bool ISSorted
        {
            get;
            set;
        }

        public Dependency Object
        {
            // ParsedObject has a setter, so Object can switch from the dependency to a parsed
            // object assigned later.
            get { return this.parsedObject ?? this.objectForOrder; }
        }

        public Dependency ObjectForOrder
        {
            get { return this.objectForOrder; }
        }

        public ItemClass ObjectType
        {
            get { return this.parsedObject != null ? this.parsedObject.ObjectType : ItemClass.None; }
        }

        public ParsedObject ParsedObject
        {
            get { return this.parsedObject; }
            set { this.parsedObject = value; }
        }
        #endregion Public properties

        #region Constructors

        /// <summary>
        /// InitDependencyWeight and ISEntered are not set here and keep their defaults of 0 and
        /// false.
        /// </summary>
        internal OrderParsedObject(ParsedObject parsedObject)
        {
            this.parsedObject = parsedObject;
            EnabledSort = false;
            DependencyWeight = 0;
            ISSorted = false;
        }

        internal OrderParsedObject(Dependency objectForOrder)
        {
            this.objectForOrder = objectForOrder;
            EnabledSort = true;
            DependencyWeight = 0;
            ISSorted = false;
        }

        #endregion Constructors

        #region Overridden methods

        /// <summary>
        /// Gives an empty string when the wrapper was built from a null object.
        /// </summary>
        public override string ToString()
        {
            if (parsedObject != null)
            {
                return parsedObject.ToString();
            }
            else if (objectForOrder != null)
            {
                return objectForOrder.ToString();
            }
            return string.Empty;
        }

        #endregion Overridden methods

        #region Private fields

        private readonly Dependency objectForOrder;
        private ParsedObject parsedObject;

        #endregion Private fields
    }
}
