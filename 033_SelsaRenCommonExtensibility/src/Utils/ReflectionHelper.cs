/*
 * Looks up and calls members by name through reflection: methods by name and argument count,
 * fields and properties by name, and indexers by the runtime types of their index values. Field
 * and property access searches in a fixed order: non-public instance, then public instance, then
 * public static. Invoke and InvokeWithResult go through FindMethod or FindMethodOfType. Before the
 * call they can convert the first argument to the target enum type through ConvertFirstParamToEnum
 * and GetEnumValue. Failures are logged through ExtensibilityLogger and end as a null result. The
 * instance Invoke is the exception: it logs and then rethrows.
 */
using System;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Common.Extensibility.Utils
{
    /// <summary>
    /// GetField, GetProperty(object), InvokeWithResult and SetProperty are extension methods on
    /// object, so callers can write value.GetProperty("Name"). A static class is what allows that.
    /// </summary>
    internal static class ReflectionHelper
    {
        /// <summary>
        /// Keeps a property only when its index parameter count equals the number of values and
        /// each parameter type equals the exact runtime type of the value at the same position.
        /// Base types and interfaces do not match. With indexes {5}, this[int] matches and
        /// this[long] does not. Single throws when no property or more than one property matches,
        /// and GetProperty's catch handles that.
        /// </summary>
        public static PropertyInfo FindIndexedProperty(Type type, object[] indexes)
        {
            return type
                .GetProperties()
                .Select(p => new
                {
                    p,
                    indexParams = p.GetIndexParameters()
                })
                .Where(c => c.indexParams.Length == indexes.Count() &&
                            c.indexParams.All(i => i.ParameterType == indexes[Array.IndexOf(c.indexParams, i)].GetType()))
                .Select(c => c.p)
                .Single();
        }

        /// <summary>
        /// Uses the runtime type of obj, so methods declared on a derived class are found even when
        /// the caller holds a base-typed reference.
        /// </summary>
        public static MethodInfo FindMethod(object obj, string methodName, int paramCount = 0)
        {
            return FindMethodOfType(obj.GetType(), methodName, paramCount);
        }

        public static MethodInfo FindMethodOfType(Type type, string methodName, int paramCount = 0)
        {
            // GetMethods returns public instance and static methods, including inherited ones.
            // When several overloads share a name and parameter count, the first one returned
            // wins.
            MethodInfo[] methods = type.GetMethods();
            try
            {
                MethodInfo mi = methods.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == paramCount);
                if (mi == null)
                    mi = type.GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance);
                return mi;
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during FindMethod - can't find method {0} with {1} params in type {2}",
                    methodName, paramCount, type));
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return null;
        }

        public static object GetEnumValue(Type enumType, object value)
        {
            object enumValue = null;
            try
            {
                // Enum.ToObject accepts integral values of the enum's underlying range.
                // GetEnumValue(typeof(DayOfWeek), 1) gives DayOfWeek.Monday. A non-enum type or a
                // non-integral value throws, and the method returns null.
                enumValue = Enum.ToObject(enumType, value);
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during GetEnumValue - can't conver {0} to {1}",
                    value, enumType));
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return enumValue;
        }

        private static object ConvertFirstParamToEnum(Type methodParam0Type, object param0)
        {
            // A single value is converted as a whole. An object[] holds the spread argument list,
            // and only its first element is converted.
            object[] args = param0 as object[];
            if (args == null)
                return GetEnumValue(methodParam0Type, param0);
            // A null first element or one that already has the enum type needs no conversion, so
            // the original array is returned unchanged.
            if (args[0] == null || args[0].GetType() == methodParam0Type)
                return args;
            // Clone makes a shallow copy, so the caller's argument array keeps its original first
            // element.
            object[] converted = (object[])args.Clone();
            converted[0] = GetEnumValue(methodParam0Type, args[0]);
            return converted;
        }

        public static object GetField(this object obj, string name)
        {
            object fieldObj = null;
            try
            {
                FieldInfo fi = obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi == null)
                    fi = obj.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (fi == null)
                    fi = obj.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static);

                // A field that is not found and a field that holds null both return null, so
                // callers cannot tell them apart.
                if (fi != null)
                    fieldObj = fi.GetValue(obj);
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during GetField - field name: {0}", name));
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return fieldObj;
        }

        public static Type GetMethodParamTypeOfObject(object obj, string methodName)
        {
            // Looks only for an overload with exactly one parameter and reports that parameter's
            // type. Null means no such method was found.
            MethodInfo mi = FindMethod(obj, methodName, 1);
            if (mi != null)
                return mi.GetParameters()[0].ParameterType;

            return null;
        }

        public static object GetProperty(Type t, string name, object[] indexes = null, Type[] types = null)
        {
            PropertyInfo pi = null;
            object propertyObj = null;
            try
            {
                // Passing a null name together with index values selects an indexer by the runtime
                // types of those values; see FindIndexedProperty.
                if (name == null && indexes != null)
                {
                    pi = FindIndexedProperty(t, indexes);
                }

                // With types given, the public property matching name and those index parameter
                // types is taken, and its result is what the fallbacks below test.
                if (types != null)
                    pi = t.GetProperty(name, types);

                if (pi == null)
                    pi = t.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (pi == null)
                    pi = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (pi == null)
                    pi = t.GetProperty(name, BindingFlags.Public | BindingFlags.Static);

                // The target is null, so this overload reads static properties, with indexes
                // passed through for static indexers.
                if (pi != null)
                    propertyObj = pi.GetValue(null, indexes);
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during GetProperty - field name: {0}", name));
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return propertyObj;
        }

        public static object GetProperty(this object obj, string name, object[] indexes = null, Type[] types = null)
        {
            PropertyInfo pi = null;
            object propertyObj = null;
            try
            {
                // Same lookup as the Type overload, but against obj's runtime type, and the result
                // is read from obj.
                if (name == null && indexes != null)
                {
                    pi = FindIndexedProperty(obj.GetType(), indexes);
                }

                // The types lookup runs only when the indexer search has not already found a
                // property.
                if (pi == null && types != null)
                    pi = obj.GetType().GetProperty(name, types);
                
                if (pi == null)
                    pi = obj.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (pi == null)
                    pi = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (pi == null)
                    pi = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Static);

                // For an instance indexer, indexes must match the indexer's parameters in count
                // and type, or GetValue throws and the catch returns null.
                if (pi != null)
                    propertyObj = pi.GetValue(obj, indexes);
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during GetProperty - field name: {0}", name));
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return propertyObj;
        }

        public static void Invoke(Type t, string methodName, object param0, bool enumConvertion = true)
        {
            try
            {
                // Works out the argument count used to choose the overload. Null means a
                // parameterless call, an object[] is spread with one argument per element, and any
                // other value is one argument. With new object[] { 1, "x" } the count is 2, and
                // with 5 the count is 1. A single null argument therefore cannot be passed.
                int param0Count = 1;
                if (param0 == null)
                    param0Count = 0;
                if (param0 is object[])
                    param0Count = (param0 as object[]).Length;

                MethodInfo mi = FindMethodOfType(t, methodName, param0Count);
                if (mi != null)
                {
                    if (param0Count == 0)
                    {
                        // The target is null, so only static methods can be called successfully
                        // from this overload.
                        mi.Invoke(null, new object[] { });
                    }
                    else
                    {
                        Type methodParam0Type = mi.GetParameters()[0].ParameterType;
                        object param0Converted = param0;
                        // When param0 is an object[], its type is object[], so this test passes
                        // whenever the first parameter is an enum, and the conversion touches only
                        // element 0.
                        if (enumConvertion && methodParam0Type != param0.GetType() && methodParam0Type.IsEnum)
                            param0Converted = ConvertFirstParamToEnum(methodParam0Type, param0);

                        // An array is passed as the whole argument list. A single value is wrapped
                        // in a one-element array.
                        if (param0Converted is object[])
                            mi.Invoke(null, param0Converted as object[]);
                        else
                            mi.Invoke(null, new object[] { param0Converted });
                    }
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during InvokeMethodOfObject - method: {0}, type: {1}, param: {2}",
                    methodName, t, param0));
                ExtensibilityLogger.Instance.Exception(ex);
            }
        }

        public static void Invoke(object obj, string methodName, object param0, bool enumConvertion = true)
        {
            try
            {
                // Same counting and conversion rules as the Type overload, but the method is
                // resolved and invoked on obj.
                int param0Count = 1;
                if (param0 == null)
                    param0Count = 0;
                if (param0 is object[])
                    param0Count = (param0 as object[]).Length;

                MethodInfo mi = FindMethod(obj, methodName, param0Count);
                if (mi != null)
                {
                    if (param0Count == 0)
                    {
                        mi.Invoke(obj, new object[] { });
                    }
                    else
                    {
                        Type methodParam0Type = mi.GetParameters()[0].ParameterType;
                        object param0Converted = param0;
                        if (enumConvertion && methodParam0Type != param0.GetType() && methodParam0Type.IsEnum)
                            param0Converted = ConvertFirstParamToEnum(methodParam0Type, param0);

                        if (param0Converted is object[])
                            mi.Invoke(obj, param0Converted as object[]);
                        else
                            mi.Invoke(obj, new object[] { param0Converted });
                    }
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during InvokeMethodOfObject - method: {0}, param: {1}",
                    methodName, param0));
                ExtensibilityLogger.Instance.Exception(ex);

                // Unlike the other members, this overload logs the failure and then rethrows it to
                // the caller.
                throw ex;
            }
        }

        public static object InvokeWithResult(this object obj, string methodName, object param0)
        {
            try
            {
                // There is no null branch here. A null param0 counts as one argument, and
                // param0.GetType() then throws, so the catch returns null. Enum conversion is
                // always applied.
                int param0Count = 1;
                if (param0 is object[])
                    param0Count = (param0 as object[]).Length;

                MethodInfo mi = FindMethod(obj, methodName, param0Count);
                if (mi != null)
                {
                    Type methodParam0Type = mi.GetParameters()[0].ParameterType;
                    object param0Converted = param0;
                    // Returns whatever the invoked method returns, which is null for void methods.
                    if (methodParam0Type != param0.GetType() && methodParam0Type.IsEnum)
                        param0Converted = ConvertFirstParamToEnum(methodParam0Type, param0);

                    if (param0Converted is object[])
                        return mi.Invoke(obj, param0Converted as object[]);
                    else
                        return mi.Invoke(obj, new object[] { param0Converted });
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during InvokeWithResult - method: {0}, param: {1}",
                    methodName, param0));
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return null;
        }

        public static object InvokeWithResult(this object obj, string methodName)
        {
            try
            {
                int param0Count = 0;
                MethodInfo mi = FindMethod(obj, methodName, param0Count);
                if (mi != null)
                {
                    // Passing null as the argument list is accepted for a parameterless method.
                    return mi.Invoke(obj, null);
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during InvokeWithResult - method: {0}",
                    methodName));
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return null;
        }

        public static void SetField(object obj, string name, object value)
        {
            try
            {
                // Uses the same non-public instance, public instance, public static order as
                // GetField. For a static field, obj is used only to find its type.
                FieldInfo fi = obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi == null)
                    fi = obj.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (fi == null)
                    fi = obj.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static);

                if (fi != null)
                    fi.SetValue(obj, value);
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during SetField - field name: {0}", name));
                ExtensibilityLogger.Instance.Exception(ex);
            }
        }

        public static object SetProperty(this object obj, string name, object value, object[] indexes = null)
        {
            PropertyInfo pi = null;
            object propertyObj = null;
            try
            {
                // Indexed properties are not searched here, so indexes only work when the named
                // property is itself an indexer found by name.
                pi = obj.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (pi == null)
                    pi = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (pi == null)
                    pi = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Static);

                // SetValue throws for a read-only property or a value of the wrong type. The catch
                // logs it and the caller gets no signal.
                if (pi != null)
                    pi.SetValue(obj, value, indexes);
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Error(string.Format("Exeption during SetProperty - field name: {0}", name));
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return propertyObj;
        }
    }
}
