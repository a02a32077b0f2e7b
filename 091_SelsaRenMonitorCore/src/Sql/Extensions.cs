using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System;

namespace SelsaRen.Monitor.Core.Sql
{
    public static class Extensions
    {
        public static string GetValueWithNullCheck(this string str)
        {
            // Lets null values be written into log messages as the text NULL.
            return str == null ? "NULL" : str;
        }

        /// <summary>
        /// Operator that combines both classes
        /// </summary>
        public static dynamic Combine(this object item1, dynamic item2)
        {
            IDictionary<string, object> dynObj = new ExpandoObject() as IDictionary<string, object>;

            // Property names must not repeat across both objects; a duplicate name makes Add throw
            // ArgumentException.
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(item1.GetType()))
                dynObj.Add(descriptor.Name, descriptor.GetValue(item1));

            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(item2.GetType()))
                dynObj.Add(descriptor.Name, descriptor.GetValue(item2));

            return dynObj;
        }

        /// <summary>
        /// Converts dynamic object into a given type
        /// </summary>
        public static T Combine<T, Y>(this Y item1)
        {
            // Copies the public properties into a dictionary and then maps them onto T by name.
            IDictionary<string, object> dynObj = new ExpandoObject();

            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(item1.GetType()))
                dynObj.Add(descriptor.Name, descriptor.GetValue(item1));

            return dynObj.FromDynamic<T>();
        }

        /// <summary>
        /// Use IDictionary key/value pair to determine class properties (no quering by indexers)  
        /// </summary>
        /// <typeparam name="T">Return type can be any class</typeparam>
        /// <param name="dictionary">Property names and values</param>
        /// <returns>T</returns>
        public static T FromDynamic<T>(this IDictionary<string, object> dictionary)
        {
                List<MemberBinding> memberBindingList = new List<MemberBinding>();

            // Only settable properties are bound; the rest keep their defaults from the
            // parameterless constructor.
            foreach (var item in typeof(T).GetProperties().Where(x => x.CanWrite))
            {
                // The match ignores case, so two keys differing only in case make SingleOrDefault
                // throw.
                var bindingKey = dictionary.Keys.SingleOrDefault(x => x.Equals(item.Name, StringComparison.OrdinalIgnoreCase));
                if (!string.IsNullOrEmpty(bindingKey))
                {
                    var value = dictionary[bindingKey];

                    // The value type must be assignable to the property type, otherwise Bind
                    // throws.
                    MemberBinding memberBinding = Expression.Bind(item, Expression.Constant(value));
                    memberBindingList.Add(memberBinding);
                }
            }

            // T needs a public parameterless constructor.
            MemberInitExpression memberInitExpression = Expression.MemberInit(Expression.New(typeof(T)), memberBindingList);

            // An expression tree is compiled on every call, which is costly in loops.
            return Expression.Lambda<Func<T>>(memberInitExpression).Compile().Invoke();
        }

        /// <summary>
        /// Converts from object to dictionary (with expression tree)
        /// </summary>
        public static dynamic ToDynamic<T>(this T obj)
        {
            IDictionary<string, object> ret = new ExpandoObject();

            foreach (var property in typeof(T).GetProperties())
            {
                // Each property value is converted to object, so properties of any type can be
                // read.
                var value = Expression.Lambda<Func<object>>(Expression.Convert(Expression.Property(Expression.Constant(obj), property), typeof(object))).Compile().Invoke();
                // Keys are lowercased; FromDynamic matches them regardless of case.
                ret.Add(property.Name.ToLower(), value);
            }
            return ret as ExpandoObject;
        }
    }
}
