/*
 * Exposes an SSIS element's "ID" and "Name" entries from the inherited Properties dictionary as
 * strings and reports the element as a NamedElement. A missing key or null value reads as an empty
 * string rather than failing.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    public class NamedElement : Element
    {
        #region Properties

        public string ID
        {
            get
            {
                return GetStringProperty("ID");
            }
        }

        public string Name
        {
            get
            {
                return GetStringProperty("Name");
            }
        }

        #endregion
        
        #region Constructors and Destructors

        public NamedElement(SsisVersion version) : base(version) { }

        /// <summary>
        /// Passes the comparable flag through to Element unchanged.
        /// </summary>
        public NamedElement(SsisVersion version, Boolean comparable) : base(version, comparable) { }

        #endregion
        
        #region Public Methods

        public override Element.ElementTypeCode GetElementType()
        {
            return Element.ElementTypeCode.NamedElement;
        }

        #endregion
        
        #region Internal Methods

        // Internal accessor in case inheritors want it
        internal int GetIntProperty(string name)
        {
            // A missing key and a null value both yield -1. Otherwise the unboxing cast requires
            // the stored value to be a boxed int.
            Object value = Properties.ContainsKey(name) ? Properties[name].Value : null;
            if (value == null)
            {
                return -1;
            }
            return (int)value;
        }

        // Internal accessor in case inheritors want it
        internal string GetStringProperty(string name)
        {
            // A missing key or null value returns String.Empty. Any other value goes through
            // ToString, so non-string values come back as text.
            Object value = Properties.ContainsKey(name) ? Properties[name].Value : null;
            if (value == null)
            {
                return String.Empty;
            }
            return value.ToString();
        }

        #endregion
    }
}
