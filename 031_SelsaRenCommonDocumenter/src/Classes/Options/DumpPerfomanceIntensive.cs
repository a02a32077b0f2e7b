/*
 * Keeps a set of documentation switches packed into one flags value, Options, which is the only
 * member XmlSerializer writes, as an attribute. Each bool property except MaxChildDepthLevel reads
 * or writes one bit of Options and raises a change notification through PropertyChangedBase.
 * ExportToXml appends nine of these switches as 0/1 Option entries to a caller's StringBuilder.
 * ImportFromXml reads such entries back by id through the same setters, so notifications fire and
 * the Ddl/SyntaxHighlighting coupling applies. MaxChildDepthLevel lives in its own field and
 * neither XML path writes it.
 */
using SelsaRen.Common.Misc;
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Defines 'Perfomance Intensive Documenter Options'
    /// </summary>
    [Serializable]
    [XmlRoot("PerfomanceIntensive")]
    public class DumpPerfomanceIntensive : PropertyChangedBase , IBaseOperations
    {
        /// <summary>
        /// Get/Set the value indicating should bookmarks be created
        /// </summary>
        [XmlIgnore]
        public bool Bookmarks
        {
            // Masking keeps only the Bookmarks bit, and any nonzero result means the bit is set.
            // If Options holds Bookmarks|Ddl, masking with Bookmarks leaves Bookmarks, so the
            // getter returns true.
            get { return (Options & PerfomanceIntensiveOptions.Bookmarks) != 0; }
            set
            {
                // OR sets the bit and AND with the complement clears it, so every other flag in
                // Options stays as it was.
                if (value)
                    Options |= PerfomanceIntensiveOptions.Bookmarks;
                else
                    Options &= ~PerfomanceIntensiveOptions.Bookmarks;
                // The notification fires on every assignment, even when the bit already had the
                // requested value.
                OnPropertyChanged(this, "Bookmarks");
            }
        }

        /// <summary>
        /// Get/Set the value indicating should DDL be included in the documentation or not
        /// </summary>
        [XmlIgnore]
        public bool Ddl
        {
            // Same single-bit test as the other flag properties, here on the Ddl bit.
            get { return (Options & PerfomanceIntensiveOptions.Ddl) != 0; }
            set
            {
                // Turning DDL on does not turn syntax highlighting back on; that bit keeps
                // whatever value it had before.
                if (value)
                    Options |= PerfomanceIntensiveOptions.Ddl;
                else
                {
                    Options &= ~PerfomanceIntensiveOptions.Ddl;
                    // Clearing DDL also clears highlighting through its setter, so listeners
                    // receive a SyntaxHighlighting notification before the DDL one.
                    SyntaxHighlighting = false;
                }
                // The name raised is "DDL", the same spelling as the XML id, not the property name
                // "Ddl", so listeners must compare against this string.
                OnPropertyChanged(this, "DDL");
            }
        }

        /// <summary>
        /// Get/Set the value indicating should dependencies be documented
        /// </summary>
        [XmlIgnore]
        public bool Dependencies
        {
            // Single-bit view of the Dependencies flag; setting or clearing it touches no other
            // bit.
            get { return (Options & PerfomanceIntensiveOptions.Dependencies) != 0; }
            set
            {
                if (value)
                    Options |= PerfomanceIntensiveOptions.Dependencies;
                else
                    Options &= ~PerfomanceIntensiveOptions.Dependencies;
                OnPropertyChanged(this, "Dependencies");
            }
        }

        /// <summary>
        /// Get/Set the value indicating should we parse the programmable objects and document the results
        /// </summary>
        [XmlIgnore]
        public bool ExplicitlyParse
        {
            // Single-bit view of the ExplicitlyParse flag, packed into the same Options value as
            // the rest.
            get { return (Options & PerfomanceIntensiveOptions.ExplicitlyParse) != 0; }
            set
            {
                if (value)
                    Options |= PerfomanceIntensiveOptions.ExplicitlyParse;
                else
                    Options &= ~PerfomanceIntensiveOptions.ExplicitlyParse;
                OnPropertyChanged(this, "ExplicitlyParse");
            }
        }

        /// <summary>
        /// Get/Set the value indicating should the extra attributes (i.e. "parse count" and "has plan" for example) be displayed in the documentation
        /// </summary>
        [XmlIgnore]
        public bool ExtraAttributes
        {
            // Single-bit view of the ExtraAttributes flag; neither ExportToXml nor ImportFromXml
            // lists it, so it persists only through the serialized Options attribute.
            get { return (Options & PerfomanceIntensiveOptions.ExtraAttributes) != 0; }
            set
            {
                if (value)
                    Options |= PerfomanceIntensiveOptions.ExtraAttributes;
                else
                    Options &= ~PerfomanceIntensiveOptions.ExtraAttributes;
                OnPropertyChanged(this, "ExtraAttributes");
            }
        }

        /// <summary>
        /// Get/Set the value indicating should the graphical dependencies be displayed in the documentation
        /// </summary>
        [XmlIgnore]
        public bool GrDeps
        {
            // Single-bit view of the GrDeps flag.
            get { return (Options & PerfomanceIntensiveOptions.GrDeps) != 0; }
            set
            {
                if (value)
                    Options |= PerfomanceIntensiveOptions.GrDeps;
                else
                    Options &= ~PerfomanceIntensiveOptions.GrDeps;
                OnPropertyChanged(this, "GrDeps");
            }
        }

        /// <summary>
        /// Get/Set the value indicating should system objects be included in the documentation
        /// </summary>
        [XmlIgnore]
        public bool IncludeSystemObjects
        {
            // Single-bit view of the IncludeSystemObjects flag.
            get { return (Options & PerfomanceIntensiveOptions.IncludeSystemObjects) != 0; }
            set
            {
                if (value)
                    Options |= PerfomanceIntensiveOptions.IncludeSystemObjects;
                else
                    Options &= ~PerfomanceIntensiveOptions.IncludeSystemObjects;
                OnPropertyChanged(this, "IncludeSystemObjects");
            }
        }

        /// <summary>
        /// Stored apart from Options and marked XmlIgnore, so neither the serializer nor the export
        /// and import methods keep this value.
        /// </summary>
        private bool m_maxChildDepthLevel;

        /// <summary>
        /// Get/Set the value indicating should the graphical dependencies be extended to three parent generations
        /// </summary>
        [XmlIgnore]
        public bool MaxChildDepthLevel
        {
            get { return m_maxChildDepthLevel; }
            set
            {
                // The field is assigned and notified with no check against its current value.
                m_maxChildDepthLevel = value;
                OnPropertyChanged(this, "MaxChildDepthLevel");
            }
        }

        /// <summary>
        /// Get/Set the value for PerfomanceIntensive options
        /// </summary>
        [XmlAttribute("PerfomanceIntensiveOptions")]
        public PerfomanceIntensiveOptions Options { get; set; }

        /// <summary>
        /// Get/Set the value indicating should the table result sets be included in the documentation
        /// </summary>
        [XmlIgnore]
        public bool ResultSet
        {
            // Single-bit view of the ResultSet flag.
            get { return (Options & PerfomanceIntensiveOptions.ResultSet) != 0; }
            set
            {
                if (value)
                    Options |= PerfomanceIntensiveOptions.ResultSet;
                else
                    Options &= ~PerfomanceIntensiveOptions.ResultSet;
                OnPropertyChanged(this, "ResultSet");
            }
        }

        /// <summary>
        /// Get/Set the value indicating should the 'Statistical data analysis' option be expanded or not
        /// </summary>
        [XmlIgnore]
        public bool StatisticalDataAnalysis
        {
            // Single-bit view of the StatisticalDataAnalysis flag.
            get { return (Options & PerfomanceIntensiveOptions.StatisticalDataAnalysis) != 0; }
            set
            {
                if (value)
                    Options |= PerfomanceIntensiveOptions.StatisticalDataAnalysis;
                else
                    Options &= ~PerfomanceIntensiveOptions.StatisticalDataAnalysis;
                OnPropertyChanged(this, "StatisticalDataAnalysis");
            }
        }

        /// <summary>
        /// Get/Set the value indicating should the DDL be highlighted or not
        /// </summary>
        [XmlIgnore]
        public bool SyntaxHighlighting
        {
            get { return (Options & PerfomanceIntensiveOptions.SyntaxHighlighting) != 0; }
            set
            {
                // Nothing here looks at Ddl, so highlighting can be switched on while DDL is off.
                if (value) Options |= PerfomanceIntensiveOptions.SyntaxHighlighting;
                else Options &= ~PerfomanceIntensiveOptions.SyntaxHighlighting;
                OnPropertyChanged(this, "SyntaxHighlighting");
            }
        }

        /// <summary>
        /// Export object properties to XML
        /// </summary>
        /// <param name="xml">Input <c>StringBuilder</c> where method should append XML portion which represents the object</param>
        public void ExportToXml(StringBuilder xml)
        {
            // The separator is empty, so every separator append adds nothing and all the options
            // end up on one line.
            var lnFeed = string.Empty;

            // Opens a wrapper element with a fixed id; a matching close tag is appended at the
            // end, so the fragment stays well formed only if every FormatXmlOption call returns
            // balanced markup.
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("SectionPerfomanceIntensiveOptions")));
            xml.Append(lnFeed);
            // Convert.ToInt16 maps true to 1 and false to 0, and the invariant ToString produces
            // "1" or "0", the form ImportFromXml parses back.
            xml.Append(DocCommon.FormatXmlOption("StatisticalDataAnalysis", Convert.ToInt16(StatisticalDataAnalysis, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lnFeed);
            xml.Append(DocCommon.FormatXmlOption("IncludeSystemObjects", Convert.ToInt16(IncludeSystemObjects, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lnFeed);
            xml.Append(DocCommon.FormatXmlOption("ExplicitlyParse", Convert.ToInt16(ExplicitlyParse, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lnFeed);
            xml.Append(DocCommon.FormatXmlOption("Dependencies", Convert.ToInt16(Dependencies, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lnFeed);
            xml.Append(DocCommon.FormatXmlOption("GrDeps", Convert.ToInt16(GrDeps, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lnFeed);
            // SyntaxHighlighting is written before DDL. On import, a later DDL of 0 clears
            // highlighting again, so "SyntaxHighlighting 1, DDL 0" loads as both false.
            xml.Append(DocCommon.FormatXmlOption("SyntaxHighlighting", Convert.ToInt16(SyntaxHighlighting, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lnFeed);
            xml.Append(DocCommon.FormatXmlOption("DDL", Convert.ToInt16(Ddl, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lnFeed);
            xml.Append(DocCommon.FormatXmlOption("ResultSet", Convert.ToInt16(ResultSet, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lnFeed);
            xml.Append(DocCommon.FormatXmlOption("Bookmarks", Convert.ToInt16(Bookmarks, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

            // Closes the wrapper opened at the start of the method; the caller's builder then
            // holds the complete Options fragment.
            xml.Append("</Options>");
        }

        /// <summary>
        /// Parse xml to appropriate properties
        /// </summary>
        /// <param name="node"><c>XML node</c> which holds properties value</param>
        public void ImportFromXml(XmlNode node)
        {
            // The XPath is relative, so only direct Option children of the given node are visited,
            // in document order.
            var optionEnumerator = node.SelectNodes("Option").GetEnumerator();
              
            while (optionEnumerator.MoveNext())
            {
                // A child that lacks an id or val attribute yields null here, and the later .Value
                // access then throws NullReferenceException.
                var optionNode = optionEnumerator.Current as XmlNode;
                var id = optionNode.Attributes["id"];
                var val = optionNode.Attributes["val"];

                // Ids that match no case are skipped without error. A repeated id is applied
                // again, so its last occurrence wins. Flags that never appear keep their current
                // values, because nothing resets Options first.
                switch (id.Value)
                {
                    case "StatisticalDataAnalysis":
                        // short.Parse followed by ToBoolean makes "0" false and any other number,
                        // such as "1", "2" or "-1", true. Non-numeric text throws FormatException,
                        // and values beyond the short range throw OverflowException.
                        StatisticalDataAnalysis = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;

                    case "IncludeSystemObjects":
                        IncludeSystemObjects = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;

                    case "Dependencies":
                        Dependencies = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;

                    case "ExplicitlyParse":
                        ExplicitlyParse = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;

                    case "GrDeps":
                        GrDeps = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;

                    // Going through the Ddl setter means a value of 0 also clears
                    // SyntaxHighlighting, whichever position it has among the Option elements.
                    case "DDL":
                        Ddl = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;

                    case "SyntaxHighlighting":
                        // If this entry comes after a DDL entry of 0, it can switch highlighting
                        // back on with DDL off; with the exported order it comes first, so DDL
                        // wins.
                        SyntaxHighlighting = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ResultSet":
                        // Same 0/nonzero parsing as the other cases; setting the flag raises a
                        // ResultSet notification.
                        ResultSet = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;

                    case "Bookmarks":
                        // Bookmarks is the last entry ExportToXml writes, and like every case here
                        // it notifies through its setter.
                        Bookmarks = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}
