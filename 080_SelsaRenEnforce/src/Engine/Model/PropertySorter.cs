using System;
using System.Collections;
using System.ComponentModel;

namespace SelsaRen.Enforce.Engine.Model
{
    // This class allows you to call the PropertySorter class
	public class PropertySorter : ExpandableObjectConverter
	{ 
        // This code	allows for sorting properties alphabetically
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Properties are ordered by PropertyOrder value and then by name; properties without
			// the attribute get order 0, so they sort before any positive order.
			var pdc = TypeDescriptor.GetProperties(value, attributes);
            ArrayList orderedProperties = new ArrayList();
			foreach (PropertyDescriptor pd in pdc)
			{
                var attribute = pd.Attributes[typeof(PropertyOrderAttribute)];
				if (attribute is not null)
				{
                    var poa = (PropertyOrderAttribute)attribute;
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
				}
				else
				{
					// No Order attribute; assign default
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
				}
			}
            orderedProperties.Sort();
            ArrayList propertyNames = new ArrayList();
			foreach (PropertyOrderPair pop in orderedProperties)
				propertyNames.Add(pop.Name);
			// Sorting by a name array leaves properties missing from that array after the named
			// ones.
			return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));
		}

		// This code will ensure that the getproperties above is used
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			// Returning true makes the property grid ask GetProperties above for the ordered list.
			return true;
		}
	}	

	// Helper class to order properties in the property grid
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyOrderAttribute : Attribute
	{
		public PropertyOrderAttribute(int order)
		{
            Order = order;
		}
		public int Order { get; }
	}

	// Helper class; used internally for sorting
	public class PropertyOrderPair : IComparable
	{
		int _order;
		public PropertyOrderPair(string name, int order)
		{
			_order = order;
            Name = name;
		}
        public string Name { get; }

        /// <summary>
        /// Lower order comes first and equal orders fall back to a name comparison. Comparing
        /// against a non-PropertyOrderPair throws an invalid cast.
        /// </summary>
        public int CompareTo(object obj)
		{
			int nextOrder = ((PropertyOrderPair)obj)._order;
			if (nextOrder == _order)
			{
                string nextName = ((PropertyOrderPair)obj).Name;
				return string.Compare(Name, nextName);
			}
			else if (nextOrder > _order)
				return -1;
			else
				return 1;
		}
	}
}
