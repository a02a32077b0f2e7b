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
    /// Describes the way a SSIS element should be filtered by the loader.
    /// </summary>
    /// <remarks>
    /// <para>The <c>ElementFilter</c> is mutable; thus, creating local copies should be taken into consideration in multi-threaded scenarios.</para>
    /// </remarks>
    public class ElementFilter :
        IEnumerable<PropertyFilter>, IXmlSerializable
    {

        private string elementTypeName;
        private string name;

        private int elementTypeNameHash;
        private readonly Dictionary<string, PropertyFilter> propertyFilters = new Dictionary<string, PropertyFilter>();

        private FilterValueType? filterValueCache;




        /// <summary>
        /// Initializes a new instance of the <see cref="ElementFilter"/> class.
        /// </summary>
        /// <param name="elementClassName">The element's type's name.</param>
        public ElementFilter(string elementClassName)
        {
            elementTypeName = elementClassName;
            name = elementClassName;
            // The hash is computed here and again in ReadXml, so a null type name throws at construction time.
            // ElementTypeName is set only here and in ReadXml.
            elementTypeNameHash = elementClassName.GetHashCode();
        }


        /// <summary>
        /// Adds a property filter to the element filter.
        /// </summary>
        /// <param name="propertyFilter">The property filter.</param>
        public void Add(PropertyFilter propertyFilter)
        {
            // Re-adding a filter that already belongs here does nothing, so the cached aggregate
            // value is kept.
            if (ReferenceEquals(this, propertyFilter.parentFilter))
                return;

            // Invalidated before any early return below, because the set of children is about to
            // change.
            InvalidateFilterValueCache();

            // should we remove it from its parent
            if (propertyFilter.parentFilter != null)
                propertyFilter.parentFilter.Remove(propertyFilter);

            // remove any existing property filters w/this name
            if (this.Contains(propertyFilter.PropertyName))
                this.Remove(this[propertyFilter.PropertyName]);

            // Property names are unique keys here. Any earlier filter with the same name was
            // removed above, which also cleared its parent link, so it is not left pointing at
            // this element.
            propertyFilters[propertyFilter.PropertyName] = propertyFilter;
            // The back-reference is set as a field, not through ParentFilter. That setter routes
            // to Add, which would return at once because this is already the parent. Until this
            // line runs, the new child still has no parent.
            propertyFilter.parentFilter = this;
        }


        /// <summary>
        /// Removes the first occurrence of the propertyFilter from the element filter.
        /// </summary>
        /// <param name="propertyFilter">The property filter.</param>
        /// <returns><code>true</code> if removed</returns>
        public bool Remove(PropertyFilter propertyFilter)
        {
            // not mine then don't remove it
            if (!ReferenceEquals(propertyFilter.parentFilter, this))
                return false;

            InvalidateFilterValueCache();

            // remove it!
            propertyFilter.parentFilter = null;
            
            // remove existing
            return propertyFilters.Remove(propertyFilter.PropertyName);
        }


        /// <summary>
        /// Removes all the property filters from the element filter.
        /// </summary>
        public void Clear()
        {
            // When empty, returns without clearing the cache, since nothing changes.
            if (this.Count == 0)
                return;

            InvalidateFilterValueCache();

            // alert the children they're orphans
            foreach (PropertyFilter filter in this)
                filter.parentFilter = null;

            propertyFilters.Clear();
        }


        internal void InvalidateFilterValueCache()
        {
            filterValueCache = null;
        }


        /// <summary>
        /// Determines whether the element filter contains a specific value.
        /// </summary>
        /// <param name="propertyFilter">The object to locate in the element filter.</param>
        /// <returns><code>true</code> if the propertyFilter is found</returns>
        public bool Contains(PropertyFilter propertyFilter)
        {
            // ContainsValue uses PropertyFilter.Equals. Another instance with the same property
            // name and value counts as contained, even if it is a different object.
            return propertyFilters.ContainsValue(propertyFilter);
        }


        /// <summary>
        /// Determines whether the element filter contains a property filter with the specified property name.
        /// </summary>
        /// <param name="propertyName">The property filter property name.</param>
        /// <returns><code>true</code> if the property is found</returns>
        public bool Contains(string propertyName)
        {
            return propertyFilters.ContainsKey(propertyName);
        }


        internal bool TryGetValue(string key, out PropertyFilter value)
        {
            return propertyFilters.TryGetValue(key, out value);
        }


        /// <summary>
        /// Determines whether this element filter applies to an element of the specified type.
        /// </summary>
        /// <param name="inElementTypeName">Compare to this element's class name</param>
        /// <returns>
        ///   <c>true</c> if [is element a result of the loader] [the specified in element class name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMatchingElement(string inElementTypeName)
        {
            // Plain ordinal string comparison, case-sensitive.
            return (inElementTypeName == ElementTypeName);
        }


        /// <summary>
        /// Gets the filter value for a specific contained <see cref="PropertyFilter"/>.
        /// </summary>
        /// <param name="propertyName">The property filter property name.</param>
        /// <returns>The filter value of the <see cref="PropertyFilter"/> with the matched property name or <see cref="FilterValueType.Load"/> if not found</returns>
        public FilterValueType GetFilterValue(string propertyName)
        {
            PropertyFilter propertyFilter;
            // An absent property is reported as Load, the same as the default value of a new
            // PropertyFilter.
            if (!TryGetValue(propertyName, out propertyFilter))
                return FilterValueType.Load;

            return propertyFilter.FilterValue;
        }


        private FilterValueType GetFilterValue()
        {
            if (filterValueCache.HasValue)
                return filterValueCache.Value;

            // Aggregate rule: no children gives Load, all children equal gives that common value,
            // and any mismatch gives Load. For example, values A, A give A, while A, B give Load.
            var value = FilterValueType.Load;
            if (this.Count != 0)
            {
                var first = true;
                foreach (var filter in this)
                {
                    if (first)
                    {
                        value = filter.FilterValue;
                        first = false;
                    }
                    else if (filter.FilterValue != value)
                    {
                        value = FilterValueType.Load;
                        break;
                    }
                }
            }

            // The cache stays valid until Add, Remove, Clear or a child's FilterValue setter
            // clears it.
            filterValueCache = value;

            return value;
        }


        private void SetFilterValue(FilterValueType value)
        {
            if (this.Count == 0)
            {
                // With no children there is nothing to set, so the getter keeps reporting Load
                // whatever value was assigned.
                filterValueCache = FilterValueType.Load;
                return;
            }

            // Each child's setter clears this element's cache, so the cache is only stored after
            // the loop finishes. Moving that step earlier would lose it.
            foreach (var filter in this)
                filter.FilterValue = value;

            filterValueCache = value;
        }



        #region IEquatable implementation

        /// <summary>
        /// Determines whether the specified filter is equal to the current filter. 
        /// </summary>
        /// <param name="obj">The <see cref="ElementFilter"/> to compare with the this element filter.</param>
        /// <returns><c>true</c> if the specified filter is equal to the current filter; otherwise, <c>false</c>.</returns>
        /// <remarks>
        /// a <see cref="ElementFilter"/> is considered equal iff
        /// 1. <code>obj.ElementTypeName == this.ElementTypeName</code>
        /// 2. they have an equivalent collection of <see cref="PropertyFilter"/> instances.
        /// </remarks>
        public override bool Equals(object obj)
        {
            ElementFilter elementFilter = obj as ElementFilter;
            // Only the type name and the children are compared. Name is ignored. Children are
            // matched by property name and then by their own Equals, which checks property name
            // and filter value.
            if (elementFilter != null && this.ElementTypeName.Equals(elementFilter.ElementTypeName) && this.Count == elementFilter.Count)
            {
                foreach (var filter in this)
                    if (!elementFilter.Contains(filter.PropertyName) || !filter.Equals(elementFilter[filter.PropertyName]))
                        return false;
                return true;
            }

            return false;
        }

        #endregion



        #region override Object methods

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR does not depend on order, so the result does not depend on the dictionary's
            // enumeration order. It leaves out Name to stay consistent with Equals. Because
            // children are mutable, the hash changes when they change.
            int hc = this.elementTypeNameHash;

            foreach (var filter in this)
                hc ^= filter.GetHashCode();

            return hc;
        }

        #endregion



        #region ICloneable implementation

        /// <summary>
        /// Creates a new <see cref="ElementFilter"/> with the same <see cref="ElementTypeName"/> and a new list of 
        /// <see cref="PropertyFilter"/> with the same data as this filter.
        /// </summary>
        /// <returns>A clone of the <see cref="ElementFilter"/></returns>
        public ElementFilter Clone()
        {
            // A deep copy. The clone's children are new PropertyFilter objects, and the originals
            // stay attached to this element.
            ElementFilter filter = new ElementFilter(this.ElementTypeName);
            filter.Name = this.Name;

            foreach (var pFilter in this)
                filter.Add(pFilter.Clone());
            return filter;
        }

        #endregion




        #region IEnumerator implementation

        /// <summary>
        /// Returns an enumerator that iterates through the contained property filters.
        /// </summary>
        /// <returns>An enumerator over the <see cref="PropertyFilter"/> instances.</returns>
        public IEnumerator<PropertyFilter> GetEnumerator()
        {
            return propertyFilters.Values.GetEnumerator();
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return propertyFilters.Values.GetEnumerator();
        }


        #endregion




        #region ElementFilter PropertyFilter

        /// <summary>
        /// Gets the unique name of the element type.
        /// </summary>
        /// <value>The name of the element type.</value>
        public string ElementTypeName
        {
            get { return elementTypeName; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        /// <summary>
        /// Gets or sets the filter value for all PropertyFilters in this element filter.
        /// </summary>
        /// <value>One of the <see cref="FilterValueType"/> enum values.</value>
        /// <remarks>
        /// If not all contained PropertyFilters match on a filter value, <code>FilterValueType.Load</code> is returned.
        /// </remarks>
        public FilterValueType FilterValue
        {
            get { return GetFilterValue(); }
            set { SetFilterValue(value); }
        }


        /// <summary>
        /// Gets the <see cref="SelsaRen.Common.SsisLoader.PropertyFilter"/> with the specified property name.
        /// </summary>
        /// <value>
        /// The matching <see cref="PropertyFilter"/>.
        /// </value>
        /// <exception cref="KeyNotFoundException" />
        public PropertyFilter this[string propertyName]
        {
            get { return propertyFilters[propertyName]; }
        }


        /// <summary>
        /// Gets the number of PropertyFilters contained in the ElementFilter.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="ElementFilter"/>.
        /// </returns>
        public int Count
        {
            get { return propertyFilters.Count; }
        }


        #endregion



        #region IXmlSerializable implementation

        /// <summary>
        /// This method is reserved and should not be used. 
        /// </summary>
        /// <returns>
        /// null
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }


        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

             // Moves the reader onto the element node. Its name becomes Name, and its attributes
             // supply the type, the cache state and the child count.
             reader.Read();

            // Load attributes
            name = reader.Name;
            elementTypeName = reader.GetAttribute("type");
            elementTypeNameHash = elementTypeName.GetHashCode();
            Boolean noCache = Convert.ToBoolean(reader.GetAttribute("nocache"));
            // The stored value is applied first. When nocache is true it is discarded, so the
            // getter recomputes it from the children.
            filterValueCache = (FilterValueType)Convert.ToInt32(reader.GetAttribute("value"));
            if (noCache) filterValueCache = null;

            // load children
            int propertyFilterCount = Convert.ToInt32(reader.GetAttribute("count"));
            for (int propertyFilterIndex = 0; propertyFilterIndex < propertyFilterCount; propertyFilterIndex++)
            {
                // The placeholder name is replaced by PropertyFilter.ReadXml with the element name
                // that was read.
                PropertyFilter property = new PropertyFilter("_LOAD_");
                property.ReadXml(reader);
                // The setter already calls Add, so the explicit Add that follows finds this is the
                // parent and returns.
                property.ParentFilter = this;
                this.Add(property);
            }

            // Move to closing element
            reader.Read();
        }


        /// <summary>
        /// Writes the XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            writer.WriteStartElement(name);

            // Save attributes
            writer.WriteAttributeString("type", elementTypeName);
            // Paired with nocache in ReadXml. True means no cached value was stored.
            writer.WriteAttributeString("nocache", (this.filterValueCache == null).ToString());
            // A missing cache is written as Load with nocache true, so it reads back as missing.
            // InvariantCulture keeps the number readable by Convert.ToInt32.
            writer.WriteAttributeString("value", ((int)(this.filterValueCache ?? FilterValueType.Load)).ToString(CultureInfo.InvariantCulture));
            // This must equal the number of child elements written below, because ReadXml reads
            // exactly this many.
            writer.WriteAttributeString("count", propertyFilters.Values.Count.ToString());

            // Save children
            foreach (PropertyFilter filter in this.propertyFilters.Values)
                filter.WriteXml(writer);

            writer.WriteEndElement();
        }

        #endregion
    }



    /// <summary>
    /// Describes the way a property type on a SSIS element should be filtered by the loader.
    /// </summary>
    public class PropertyFilter :
        IXmlSerializable
    {

        private string propertyName;
        private string name;

        private int propertyNameHash;
        private FilterValueType filterValue = FilterValueType.Load;
        internal ElementFilter parentFilter;



        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyFilter"/> class.
        /// </summary>
        /// <param name="propertyName">The unique name of the property filter.</param>
        public PropertyFilter(string propertyName)
        {
            this.propertyName = propertyName;
            this.name = propertyName;
            this.propertyNameHash = propertyName.GetHashCode();
        }


        /// <summary>
        /// Determines whether this property filter applies to a property of the specified type.
        /// </summary>
        /// <param name="inPropertyName">The in property name.</param>
        /// <returns>
        ///   <c>true</c> if [is property a result of the loader] [the specified in property name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMatchingProperty(string inPropertyName)
        {
            // don't match on the element filter on purpose
            return (inPropertyName == this.PropertyName);
        }


        #region Object overrides

        /// <summary>
        /// Determines whether the specified <see cref="PropertyFilter"/> instances are considered equal.
        /// </summary>
        /// <param name="obj">The <see cref="PropertyFilter"/> to compare with the current <see cref="PropertyFilter"/> instance.</param>
        /// <returns><c>true</c>  if the specified  <see cref="PropertyFilter"/> instances are considered equal;  otherwise, <c>false</c> .</returns>
        /// <remarks>
        /// a <see cref="PropertyFilter"/> is considered equal iff
        /// 1. <code>obj.PropertyName == this.PropertyName</code>
        /// 2. <code>obj.FilterValue == this.FilterValue</code>
        /// a <see cref="PropertyFilter"/> is not considered equal iff <paramref name="obj"/> is not a <see cref="PropertyFilter"/>.
        /// </remarks>
        public override bool Equals(object obj)
        {
            PropertyFilter pFilter = obj as PropertyFilter;
            return pFilter != null && PropertyName.Equals(pFilter.PropertyName) && FilterValue.Equals(pFilter.FilterValue);
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="PropertyFilter"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The name hash is cached in the constructor and in ReadXml. The value part changes with FilterValue,
            // so the hash is not stable while the filter is being edited.
            return propertyNameHash ^ FilterValue.GetHashCode();
        }

        #endregion



        #region ICloneable implementation

        /// <summary>
        /// Creates a new <see cref="PropertyFilter"/> with the same <see cref="PropertyName"/> as this filter.
        /// </summary>
        /// <returns>A clone of the <see cref="PropertyFilter"/></returns>
        public PropertyFilter Clone()
        {
            return
                new PropertyFilter(this.PropertyName)
                {
                    Name = this.Name,
                    FilterValue = this.FilterValue
                };
        }

        #endregion




        #region PropertyFilter PropertyFilter

        /// <summary>
        /// Gets the unique name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName
        {
            get { return propertyName; }
        }


        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        /// <summary>
        /// Gets or sets the filter value.
        /// </summary>
        /// <value>One of the <see cref="FilterValueType"/> enum values.</value>
        public FilterValueType FilterValue
        {
            get { return this.filterValue; }
            set
            {
                this.filterValue = value;

                // Keeps the parent's aggregate FilterValue from returning a stale cached value.
                if (parentFilter != null)
                    parentFilter.InvalidateFilterValueCache();
            }
        }


        /// <summary>
        /// Gets or sets the parent filter.
        /// </summary>
        /// <value>The parent <see cref="ElementFilter"/>.</value>
        /// <remarks>
        /// if set to <code>null</code> request to remove this PropertyFilter from the parent ElementFilter.
        /// </remarks>
        public ElementFilter ParentFilter
        {
            get { return parentFilter; }
            set
            {
                // Null means detach from the current parent, if there is one. A non-null value
                // goes through Add, which first removes this filter from any previous parent and
                // replaces any sibling with the same property name.
                if (value == null)
                {
                    if (parentFilter != null)
                        parentFilter.Remove(this);
                }
                else
                    value.Add(this);
            }
        }

        #endregion



        #region IXmlSerializable implementation

        /// <summary>
        /// This method is reserved and should not be used. 
        /// </summary>
        /// <returns>
        /// null
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }


        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // The element is written with no content, so one Read lands on it. Its name is the
            // property name and its attributes give the display name and the value.
            reader.Read();

            // Load attributes            
            propertyName = reader.Name;
            propertyNameHash = propertyName.GetHashCode();
            name = reader.GetAttribute("name");
            filterValue = (FilterValueType)int.Parse(reader.GetAttribute("value"));
        }


        /// <summary>
        /// Writes the XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // The property name becomes the element name, so it has to be a valid XML name.
            writer.WriteStartElement(propertyName);

            // Save attributes
            writer.WriteAttributeString("name", name);
            writer.WriteAttributeString("value", ((int)filterValue).ToString());

            writer.WriteEndElement();
        }

        #endregion
    }
}
