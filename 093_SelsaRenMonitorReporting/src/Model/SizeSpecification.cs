/*
 * Parses and prints row or column size lists such as "20,30.5mm": the last two characters name one
 * unit shared by every entry, and the rest is a comma-separated list of numbers. Blank or null
 * input leaves Sizes null, meaning no sizes were given. Bad units and bad numbers are both
 * reported as ApplicationException, and ToString writes the same shape back using the invariant
 * culture so it parses again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Telerik.Reporting.Drawing;

namespace SelsaRen.Monitor.Reporting.Model
{
    public class SizeSpecification
    {
        /// <summary>
        /// Lookups use the default case-sensitive comparer, so "MM" or "Px" is rejected.
        /// </summary>
        private static readonly Dictionary<string, UnitType> m_stringToUnits = new Dictionary<string, UnitType>
        {
            { "px", UnitType.Pixel },
            { "pt", UnitType.Point },
            { "pc", UnitType.Pica },
            { "in", UnitType.Inch },
            { "mm", UnitType.Mm },
            { "cm", UnitType.Cm }
        };
        private static readonly Dictionary<UnitType, string> m_unitsToStrings = new Dictionary<UnitType, string>
        {
            { UnitType.Pixel, "px" },
            { UnitType.Point, "pt" },
            { UnitType.Pica, "pc" },
            { UnitType.Inch, "in" },
            { UnitType.Mm, "mm" },
            { UnitType.Cm, "cm" }
        };

        public Unit[] Sizes { get; set; }

        public SizeSpecification(string spec)
        {
            if (string.IsNullOrWhiteSpace(spec))
            {
                return;
            }

            // At least one character must precede the two-letter unit: "mm" alone throws, while
            // "5mm" passes this check.
            if (spec.Length < 3)
            {
                throw new ApplicationException("Expecting one of the following units: px,pt,pc,in,mm,cm");
            }

            // For "10,2.5cm" the unit is "cm" and szs below is "10,2.5", giving two Units, 10cm
            // and 2.5cm.
            string unitString = spec.Substring(spec.Length - 2);
            UnitType unit;
            if (!m_stringToUnits.TryGetValue(unitString, out unit))
            {
                throw new ApplicationException("Expecting one of the following units: px,pt,pc,in,mm,cm");
            }

            string szs = spec.Substring(0, spec.Length - 2);

            try
            {
                // Sizes are parsed with the invariant culture, so the decimal separator is always
                // a dot; the comma is already taken as the list separator.
                Sizes = szs
                            .Split(',')
                            .Select(sz => new Unit(float.Parse(sz, CultureInfo.InvariantCulture), unit))
                            .ToArray();
            }
            catch (FormatException exc)
            {
                // An empty item, as in "10,,20mm" or ",5mm", fails float.Parse and is reported
                // here.
                throw new ApplicationException("Invalid row or column size specification", exc);
            }
            catch (OverflowException oflex)
            {
                throw new ApplicationException("Invalid row or column size specification", oflex);
            }
        }

        public override string ToString()
        {
            // Null or empty Sizes print as "", matching the state the constructor leaves for blank
            // input.
            if (Sizes == null || Sizes.Length == 0)
            {
                return "";
            }

            StringBuilder spec = new StringBuilder();
            for (int i = 0; i < Sizes.Length; i++)
            {
                if (i > 0)
                {
                    spec.Append(',');
                }
                spec.Append(Sizes[i].Value.ToString(CultureInfo.InvariantCulture));
            }
            // The suffix comes from the first entry alone, and the lookup throws
            // KeyNotFoundException for a UnitType outside the six mapped ones.
            spec.Append(m_unitsToStrings[Sizes[0].Type]);

            return spec.ToString();
        }
    }
}
