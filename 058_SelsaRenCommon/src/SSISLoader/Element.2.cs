using System;


namespace SelsaRen.Common.SsisLoader
{
    /////<summary>
    /////An element in a package.
    /////<para/>
    /////For example a package is an element, and a connection is an element.
    /////</summary>
    public class Element
    {
        #region Private Members
        //<summary>
        //The type of a element.
        //</summary>
        public enum ElementTypeCode
        {
            ///<summary>
            ///General element.
            ///</summary>
            Element = 0,

            ///<summary>
            /// Named element.
            ///</summary>
            NamedElement = 1,


            PackageVersion = 2,
        }

        /// <summary>
        /// Child collections keyed by name, sorted by key, so iterating them gives the same order
        /// for two package versions.
        /// </summary>
        private readonly ElementCollectionHashTable elements;
        private readonly PropertyHashTable properties = new PropertyHashTable();
        private readonly SsisVersion version;
        private readonly bool comparable;
        private string elementTypeName = string.Empty;
        #endregion

        #region Constructors
        public Element(SsisVersion version)
            : this(version, true)
        { }

        public Element(SsisVersion version, bool comparable)
        {
            this.version = version;
            elements = new ElementCollectionHashTable();
            this.comparable = comparable;
        }
        #endregion

        #region Public Properties

        //<summary>
        //Gets a properties collection containing all properties for this element.
        //</summary>
        public PropertyHashTable Properties
        {
            get { return properties; }
        }

        //<summary>
        //Gets all elements held by this element
        //</summary>
        public ElementCollectionHashTable Elements
        {
            get { return elements; }
        }

        //<summary>
        //Gets or sets the XPath name of the element in XML.
        //</summary>
        public string ElementTypeName
        {
            get { return elementTypeName; }
            set { elementTypeName = value; }
        }

        //<summary>
        //Gets the SSIS version of this element.
        //</summary>
        public SsisVersion Version
        {
            get { return version; }
        }

        //<summary>
        //Gets a boolean value indicating whether this element should be compared between different package versions.
        //</summary>
        //<value>True if the element should included in a package comparison.</value>
        public bool Comparable
        {
            get { return comparable; }
        }

        //<summary>
        //Gets a boolean value indicating if variable is a system variable.
        //</summary>
        public bool IsSystemVariable
        {
            get
            {
                // Short-circuit keeps the cast from running when the key is absent; if the value
                // is present but not a boxed bool, the cast throws InvalidCastException.
                return 
                    this.Properties.ContainsKey("SystemVariable") &&
                    (bool) this.Properties["SystemVariable"].Value;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Override in derived elements to report a more specific type code; the base always
        /// reports a general element.
        /// </summary>
        public virtual ElementTypeCode GetElementType()
        {
            return ElementTypeCode.Element;
        }

        #endregion


    }



    public static class ElementExtensions
    {

        #region Extensions

        /// <summary>
        /// Returns null when the key is missing; a present property whose Value is null still
        /// throws NullReferenceException, because the null check covers only the property.
        /// </summary>
        public static string GetStringPropertyValue(this Element element, string propertyKey)
        {
            var property = element.Properties.ContainsKey(propertyKey) ? element.Properties[propertyKey] : null;

            return property?.Value.ToString();
        }

        /// <summary>
        /// Unlike the string variant this does not check the key: a missing key throws
        /// KeyNotFoundException, and a value that is not an integer string throws FormatException.
        /// </summary>
        public static int GetIntPropertyValue(this Element element, string propertyKey)
        {
            return int.Parse(element.Properties[propertyKey].Value.ToString());
        }

        public static string GetName(this Element element)
        {
            return element.GetStringPropertyValue("Name");
        }


        #endregion
    } 

}
