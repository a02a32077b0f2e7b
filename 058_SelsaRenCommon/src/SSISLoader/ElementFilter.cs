using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Serves as a collection. Filters the types of elements compared.
    /// </summary>
    public class ElementFilter : IEnumerable<PropertyFilter>, IXmlSerializable
    {
        #region Fields

        private readonly Dictionary<string, PropertyFilter> propertyFilters = new Dictionary<string, PropertyFilter>();
        /// <summary>
        /// Holds the combined filter value of all property filters, or null when it must be
        /// computed again. Any change to the set of filters or to a child's value clears it.
        /// </summary>
        private FilterValueType? filterValueCache = null;

        #endregion

        #region Constructors and Destructors

        public ElementFilter(string elementClassName)
        {
            this.ElementTypeName = elementClassName;
            this.Name = elementClassName;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the total number of property filters defined for the <see cref="ElementFilter"/>.
        /// </summary>
        public int Count
        {
            get { return this.propertyFilters.Count; }
        }

        /// <summary>
        /// Gets the className of the element associated with this <see cref="ElementFilter"/>.
        /// </summary>
        /// <value>The name of the element associated with this <see cref="ElementFilter"/>.</value>
        public string ElementTypeName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the filter value <see cref="FilterValueType"/> for all of properties associated
        /// with the <see cref="ElementFilter"/>.
        /// </summary>
        public FilterValueType FilterValue
        {
            get { return this.GetFilterValue(); }
            set { this.SetFilterValue(value); }
        }

        /// <summary>
        /// Gets the <see cref="PropertyFilter"/> with the specified property name.
        /// </summary>
        public PropertyFilter this[string propertyName]
        {
            get { return this.propertyFilters[propertyName]; }
        }

        /// <summary>
        /// Gets or sets the name of this <see cref="ElementFilter"/>.
        /// </summary>
        /// <value>The name of this <see cref="ElementFilter"/> .</value>
        public string Name
        {
            get;
            set;
        }

        #endregion

        #region Methods

        #region IEnumerable<PropertyFilter> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.propertyFilters.Values.GetEnumerator();
        }

        public IEnumerator<PropertyFilter> GetEnumerator()
        {
            return this.propertyFilters.Values.GetEnumerator();
        }
        #endregion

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

            reader.Read();

            // The XML element name becomes Name, and the "type" attribute becomes ElementTypeName.
            // This mirrors WriteXml.
            this.Name = reader.Name;
            this.ElementTypeName = reader.GetAttribute("type");

            // When nocache is true the stored value is thrown away, so the combined value is
            // computed again on first read.
            bool noCache = Convert.ToBoolean(reader.GetAttribute("nocache"));
            this.filterValueCache = (FilterValueType)Convert.ToInt32(reader.GetAttribute("value"));
            if (noCache)
            {
                this.filterValueCache = null;
            }

            // Reads exactly "count" child filters. Each one advances the reader by itself, and the
            // final Read moves past this element.
            int count = Convert.ToInt32(reader.GetAttribute("count"));
            for (int i = 0; i < count; i++)
            {
                PropertyFilter propertyFilter = new PropertyFilter("_LOAD_");
                propertyFilter.ReadXml(reader);
                // Setting ParentFilter calls Add, so the next Add call returns at once because the
                // filter is already owned by this one.
                propertyFilter.ParentFilter = this;
                this.Add(propertyFilter);
            }

            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            writer.WriteStartElement(this.Name);
            writer.WriteAttributeString("type", this.ElementTypeName);
            writer.WriteAttributeString("nocache", (!this.filterValueCache.HasValue).ToString());
            // When there is no cached value, 1 is written together with nocache=true, and ReadXml
            // ignores that value.
            writer.WriteAttributeString("value", (this.filterValueCache.HasValue ? (int)this.filterValueCache.Value : 1).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("count", this.propertyFilters.Values.Count.ToString());
            foreach (PropertyFilter propertyFilter in this.propertyFilters.Values)
            {
                propertyFilter.WriteXml(writer);
            }
            writer.WriteEndElement();
        }

        #endregion

        /// <summary>
        /// Adds a <see cref="PropertyFilter"/> to the <see cref="ElementFilter"/>.
        /// </summary>
        public void Add(PropertyFilter propertyFilter)
        {
            // Already owned by this filter
            if (this == propertyFilter.parentFilter)
            {
                return;
            }

            // The cache is cleared before any early change, because the set of filters is about to
            // change.
            this.InvalidateFilterValueCache();

            // A property filter belongs to only one element filter at a time, so it is first
            // detached from its old owner.
            if (propertyFilter.parentFilter != null)
            {
                propertyFilter.parentFilter.Remove(propertyFilter);
            }

            // A filter already stored under the same property name is replaced, and its parent
            // link is cleared.
            if (this.Contains(propertyFilter.PropertyName))
            {
                this.Remove(this[propertyFilter.PropertyName]);
            }

            this.propertyFilters[propertyFilter.PropertyName] = propertyFilter;
            propertyFilter.parentFilter = this;
        }

        /// <summary>
        /// Removes all property filters from the <see cref="ElementFilter"/>.
        /// </summary>
        public void Clear()
        {
            if (this.Count == 0)
            {
                return;
            }

            this.InvalidateFilterValueCache();

            foreach (PropertyFilter propertyFilter in this)
            {
                propertyFilter.parentFilter = null;
            }

            this.propertyFilters.Clear();
        }

        /// <summary>
        /// Duplicates an <see cref="ElementFilter"/>.
        /// </summary>
        /// <returns>The new copy.</returns>
        public ElementFilter Clone()
        {
            ElementFilter elementFilter = new ElementFilter(this.ElementTypeName);
            elementFilter.Name = Name;
            foreach (PropertyFilter propertyFilter in this)
            {
                elementFilter.Add(propertyFilter.Clone());
            }

            return elementFilter;
        }

        /// <summary>
        /// Determines whether the <see cref="ElementFilter"/> contains the specified property filter.
        /// </summary>
        public bool Contains(PropertyFilter propertyFilter)
        {
            return this.propertyFilters.ContainsValue(propertyFilter);
        }

        /// <summary>
        /// Determines whether the <see cref="ElementFilter"/> contains the specified property filter
        /// </summary>
        public bool Contains(string propertyName)
        {
            return this.propertyFilters.ContainsKey(propertyName);
        }

        /// <summary>
        /// Determines whether the <paramref name="obj"/> is "equal to" the current <see cref="ElementFilter"/>.
        /// </summary>
        /// <param name="obj">The object to be compared to the current <see cref="ElementFilter"/>.</param>
        public override bool Equals(object obj)
        {
            ElementFilter elementFilter = obj as ElementFilter;
            if (elementFilter == null)
            {
                return false;
            }

            if (!this.ElementTypeName.Equals(elementFilter.ElementTypeName))
            {
                return false;
            }

            if (this.Count != elementFilter.Count)
            {
                return false;
            }

            foreach (PropertyFilter thisPropertyFilter in this)
            {
                if (!elementFilter.Contains(thisPropertyFilter.PropertyName) ||
                    !thisPropertyFilter.Equals(elementFilter[thisPropertyFilter.PropertyName]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the filter value for the <see cref="PropertyFilter"/> for the specified property.
        /// </summary>
        public FilterValueType GetFilterValue(string propertyName)
        {
            PropertyFilter propertyFilter;
            if (!this.TryGetValue(propertyName, out propertyFilter))
            {
                // Properties with no filter are loaded by default.
                return FilterValueType.Load;
            }

            return propertyFilter.FilterValue;
        }

        /// <summary>
        /// Gets the unique hash code for the <see cref="ElementFilter"/>.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = this.ElementTypeName.GetHashCode();

            // XOR makes the hash independent of the order of the filters. It matches Equals, which
            // ignores Name.
            foreach (PropertyFilter propertyFilter in this)
            {
                hashCode ^= propertyFilter.GetHashCode();
            }

            return hashCode;
        }

        /// <summary>
        /// Determines whether the specified property name matches the <see cref="ElementFilter"/> name associated with this 
        /// <see cref="ElementFilter"/>.
        /// </summary>
        public bool IsMatchingElement(string inElementTypeName)
        {
            return inElementTypeName == this.ElementTypeName;
        }
        /// <summary>
        /// Removes the specified <see cref="PropertyFilter"/> from the <see cref="ElementFilter"/>.
        /// </summary>
        public bool Remove(PropertyFilter propertyFilter)
        {
            if (propertyFilter.parentFilter != this)
            {
                return false;
            }

            this.InvalidateFilterValueCache();

            propertyFilter.parentFilter = null;

            return this.propertyFilters.Remove(propertyFilter.PropertyName);
        }
        #endregion

        internal void InvalidateFilterValueCache()
        {
            this.filterValueCache = null;
        }

        internal bool TryGetValue(string key, out PropertyFilter value)
        {
            return this.propertyFilters.TryGetValue(key, out value);
        }

        private FilterValueType GetFilterValue()
        {
            if (this.filterValueCache.HasValue)
            {
                return this.filterValueCache.Value;
            }

            // An empty filter reports Load, as does a filter whose properties disagree. A single
            // shared value is reported only when every property filter has it.
            FilterValueType rvalue = FilterValueType.Load;

            if (this.Count != 0)
            {
                bool first = true;
                foreach (PropertyFilter propertyFilter in this)
                {
                    if (first)
                    {
                        rvalue = propertyFilter.FilterValue;
                        first = false;
                    }
                    else
                    {
                        if (propertyFilter.FilterValue != rvalue)
                        {
                            rvalue = FilterValueType.Load;
                            break;
                        }
                    }
                }
            }

            this.filterValueCache = rvalue;

            return rvalue;
        }

        private void SetFilterValue(FilterValueType value)
        {
            // An empty filter cannot store another value, so it keeps Load whatever was asked.
            if (this.Count == 0)
            {
                this.filterValueCache = FilterValueType.Load;
                return;
            }

            foreach (PropertyFilter propertyFilter in this)
            {
                // Each child setter clears the cache, so the cache is set only after the loop.
                propertyFilter.FilterValue = value;
            }

            this.filterValueCache = value;
        }
    }
}
