using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Represents a filter for a <see cref="Property"/>.
    /// </summary>
    public class PropertyFilter : IXmlSerializable
    {
        #region Fields
        internal ElementFilter parentFilter;
        private FilterValueType filterValue = FilterValueType.Load;
        #endregion

        #region Constructors and Destructors

        public PropertyFilter(string propertyName)
        {
            this.PropertyName = propertyName;
            this.Name = propertyName;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="FilterValueType"/> of the property filter.
        /// </summary>
        public FilterValueType FilterValue
        {
            get { return this.filterValue; }
            set
            {
                this.filterValue = value;
                // A value change clears the parent's combined-value cache, so
                // ElementFilter.FilterValue stays in step.
                if (this.parentFilter != null)
                {
                    this.parentFilter.InvalidateFilterValueCache();
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the filter.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets <see cref="ElementFilter"/> of this <see cref="PropertyFilter"/>.
        /// </summary>
        /// <value>The element filter that holds this <see cref="PropertyFilter"/>.</value>
        public ElementFilter ParentFilter
        {
            get
            {
                return this.parentFilter;
            }
            set
            {
                // Assigning null detaches this filter from its current parent. A non-null value
                // goes through Add, which moves the filter to the new parent.
                if (value == null)
                {
                    if (this.parentFilter != null)
                    {
                        this.parentFilter.Remove(this);
                    }
                    return;
                }

                value.Add(this);
            }
        }

        /// <summary>
        /// Gets the name of the <see cref="Property"/> associated with this <see cref="PropertyFilter"/>.
        /// </summary>
        public string PropertyName
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // Moves to this filter's XML element. Its name becomes PropertyName, and the value
            // attribute must parse as an integer.
            reader.Read();
            this.PropertyName = reader.Name;
            this.Name = reader.GetAttribute("name");
            // The field is set directly, because no parent is attached yet when this is called
            // from ElementFilter.ReadXml.
            this.filterValue = (FilterValueType)int.Parse(reader.GetAttribute("value"));
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            writer.WriteStartElement(this.PropertyName);
            writer.WriteAttributeString("name", this.Name);
            writer.WriteAttributeString("value", ((int)this.filterValue).ToString());
            writer.WriteEndElement();
        }

        #endregion

        /// <summary>
        /// Duplicates a <see cref="PropertyFilter"/>.
        /// </summary>
        /// <returns>The new copy.</returns>
        public PropertyFilter Clone()
        {
            // The copy has no parent. FilterValue is set before any parent exists, so no cache is
            // cleared.
            return new PropertyFilter(this.PropertyName) { Name = Name, FilterValue = this.FilterValue };
        }
        /// <summary>
        /// Determines whether the <paramref name="obj"/> is "equal to" the <see cref="PropertyFilter"/>.
        /// </summary>
        /// <param name="obj">The object to be compared to the <see cref="PropertyFilter"/>.</param>
        public override bool Equals(object obj)
        {
            PropertyFilter propertyFilter = obj as PropertyFilter;
            if (propertyFilter == null)
            {
                return false;
            }

            if (!this.PropertyName.Equals(propertyFilter.PropertyName))
            {
                return false;
            }

            return this.FilterValue.Equals(propertyFilter.FilterValue);
        }

        /// <summary>
        /// Gets the unique hash code for the <see cref="PropertyFilter"/>.
        /// </summary>
        public override int GetHashCode()
        {
            // Name is not part of the hash, which matches Equals comparing only PropertyName and
            // FilterValue.
            return this.PropertyName.GetHashCode() ^ this.FilterValue.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified property name matches the <see cref="PropertyFilter"/> name associated with this 
        /// <see cref="PropertyFilter"/>.
        /// </summary>
        public bool IsMatchingProperty(string inPropertyName)
        {
            return inPropertyName == this.PropertyName;
        }
        #endregion
    }
}
