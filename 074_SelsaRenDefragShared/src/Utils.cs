/*
 * Small helpers: a one-entry dictionary for telemetry data, and a reflection-based compare that
 * lists the public properties whose values differ between two objects.
 */
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Defrag.Shared
{
    public static class Utils
    {
        public static Dictionary<string, string> TelemetryAdditionalData(string key, string value)
        {
            return new Dictionary<string, string>{
                    { key, value } };
        }
    }

    public static class Extentions
    {
        /// <summary>
        /// Properties come from val1's runtime type and are read from val2 too, so val1 must not be
        /// null and val2 must have those properties. object.Equals compares objects without an
        /// Equals override by reference. For example, {A=1,B=2} against {A=1,B=3} yields one
        /// Variance, printed as " B | 2 -&gt; 3".
        /// </summary>
        public static List<Variance> DetailedCompare<T>(this T val1, T val2)
        {
            var variances = new List<Variance>();
            var fis = val1.GetType().GetProperties();

            foreach (var fi in fis)
            {
                Variance v = new Variance();
                v.Prop = fi.Name;
                v.valA = fi.GetValue(val1);
                v.valB = fi.GetValue(val2);

                if (!object.Equals(v.valA, v.valB))
                {
                    variances.Add(v);
                }
            }
            return variances;
        }
    }

    public class Variance
    {
        /// <summary>Prop name</summary>
        public string Prop { get; set; }
        /// <summary>value of property for object A</summary>
        public object valA { get; set; }
        /// <summary>value of property for object B</summary>
        public object valB { get; set; }

        public override string ToString()
        {
            return $" {Prop} | {valA} -> {valB}";
        }
    }
}
