/*
 * Turns an object graph into readable text by reflection. It recurses through public fields,
 * public properties and enumerable elements until the depth budget runs out. Strings, value types
 * and the deepest level fall back to ToString, and any exception yields the name followed by ???.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;

namespace SelsaRen.Comply
{
    /// <remarks>
    /// What is the best way to call ToString on a random object graph (of data entities)? - Stack Overflow http://stackoverflow.com/questions/12368785/what-is-the-best-way-to-call-tostring-on-a-random-object-graph-of-data-entities
    /// </remarks>
    public static class ReflectionHelper
    {
        public static string GetObjectGraphAsString(this object o, string name = "", int depth = 3)
        {
            try
            {
                string xname = string.IsNullOrEmpty(name) ? name : name + " = ";
                if (o == null) return xname + "null";
                var t = o.GetType();
                // depth is compared before it is decremented, so the default of 3 expands three
                // levels. Children get 2, grandchildren 1, and the level after that gets 0 and
                // prints through ToString.
                if (depth-- < 1 || t == typeof(string) || t.IsValueType) return xname + o;

                var sb = new StringBuilder();

                var enumerable = o as IEnumerable;
                if (enumerable != null)
                {
                    name = (name ?? "").TrimEnd('[', ']') + '[';
                    var eList = enumerable.Cast<object>().Select(e => e.GetObjectGraphAsString(depth: depth)).ToList();
                    // For name Items and elements 1 and 2 this gives Items[2] = {1,2}. If any
                    // element's text spans lines, each element is written on its own line after
                    // its index prefix, such as Items[0], and that prefix is repeated on every
                    // continuation line.
                    var result = eList.Count + "] = {" + string.Join(",", eList.ToArray()) + '}';
                    if (!result.Contains(Environment.NewLine)) return name + result;

                    int i = 0;
                    foreach (var item in eList)
                    {
                        var sidx = name + i++ + ']';
                        sb.Append(sidx).AppendLine(item.Replace(Environment.NewLine, Environment.NewLine + sidx));
                    }
                    return sb.ToString();
                }

                foreach (var field in t.GetFields())
                    sb.AppendLine(GetObjectGraphAsString(field.GetValue(o), name + '.' + field.Name, depth));
                foreach (var prop in t.GetProperties())
                    sb.AppendLine(GetObjectGraphAsString(prop.GetValue(o, null), name + '.' + prop.Name, depth));
                // An object with no public fields or properties prints as its name, then = and its
                // ToString.
                return sb.Length == 0 ? xname + o : sb.ToString().TrimEnd();
            }
            catch
            {
                return name + "???";
            }
        }
    }
}
