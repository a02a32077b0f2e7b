/*
 * Models a For loop element in the custom report XML: a loop variable name, the collection it
 * iterates (In), an optional nested For and a mixed list of Title, Chart and Table children. The
 * FilterOptions constructor picks the variable, the collection placeholder and a heading title for
 * instance-level or database-level loops. AddSubtitle appends a section subtitle afterwards. The
 * strings it writes, such as {server.Children}, are brace placeholders copied into the XML as they
 * are.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.XmlModels
{
    public class For
    {
        /// <summary>
        /// Holds "inst" when the parameterless constructor is used, which XmlSerializer also calls
        /// before applying attributes from the document.
        /// </summary>
        [XmlAttribute("Var")]
        public string Var { get; set; } = "inst";

        /// <summary>
        /// The three XmlElement attributes let the untyped ArrayList serialize each entry under the
        /// element name of its runtime type; an entry of any other type makes XmlSerializer fail.
        /// </summary>
        [XmlElement(Type = typeof(Title), ElementName = "Title")]
        [XmlElement(Type = typeof(Chart), ElementName = "Chart")]
        [XmlElement(Type = typeof(Table), ElementName = "Table")]
        public ArrayList Items { get; set; } = new ArrayList();

        public For()
        {
        }

        /// <summary>
        /// For System, or any value the helpers do not name, Var and In become empty strings and
        /// the heading title is empty with type CustomInstance.
        /// </summary>
        public For(FilterOptions filterOptions)
        {
            Var = ResolveVar(filterOptions);

            In = ResolveIn(filterOptions);

            // Added first, so the heading precedes any subtitle, chart or table appended later.
            Items.Add(new Title
            {
                Value = FilterOptionsToTitle(filterOptions),
                Type = FilterOptionsToTitleType(filterOptions)
            });
        }

        [XmlAttribute("In")]
        public string In { get; set; }

        /// <summary>
        /// Lets loops nest; the database loop's In refers to the server variable, which only the
        /// instance loop declares.
        /// </summary>
        [XmlElement("For")]
        public For NestedFor { get; set; }

        /// <summary>
        /// Matches exact values only, so System or a combined flags value, as built by
        /// OldCustomReportModel, gives an empty string.
        /// </summary>
        public static string ResolveVar(FilterOptions filterOptions)
        {
            switch (filterOptions)
            {
                case FilterOptions.UserDefinedInstance: return "server";
                case FilterOptions.UserDefinedDatabase: return "database";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The database case iterates {server.Children}, the children of the current server
        /// variable, while the instance case iterates {SelectedInstances}.
        /// </summary>
        public static string ResolveIn(FilterOptions filterOptions)
        {
            switch (filterOptions)
            {
                case FilterOptions.UserDefinedInstance: return "{SelectedInstances}";
                case FilterOptions.UserDefinedDatabase: return "{server.Children}";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The spaces around each placeholder are part of the returned text.
        /// </summary>
        private string FilterOptionsToTitle(FilterOptions filterOption)
        {
            switch (filterOption)
            {
                case FilterOptions.UserDefinedInstance: return " {server.FullName} ";
                case FilterOptions.UserDefinedDatabase: return " {database.Name} ";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Falls back to CustomInstance, so System and combined values also get the instance title
        /// type.
        /// </summary>
        private TitleType FilterOptionsToTitleType(FilterOptions filterOption)
        {
            switch (filterOption)
            {
                case FilterOptions.UserDefinedInstance: return TitleType.CustomInstance;
                case FilterOptions.UserDefinedDatabase: return TitleType.CustomDatabase;
                default: return TitleType.CustomInstance;
            }
        }

        /// <summary>
        /// Adds one subtitle for each exact option; any other value, including combined flags, adds
        /// nothing.
        /// </summary>
        public void AddSubtitle(FilterOptions filterOptions)
        {
            switch (filterOptions)
            {
                case FilterOptions.System:
                    Items.Add(new Title
                    {
                        Value = "System",
                        Type = TitleType.Subtitle
                    });
                    break;
                case FilterOptions.UserDefinedInstance:
                    Items.Add(new Title
                    {
                        Value = "SQL Server",
                        Type = TitleType.Subtitle
                    });
                    break;
                case FilterOptions.UserDefinedDatabase:
                    Items.Add(new Title
                    {
                        Value = "Database",
                        Type = TitleType.Subtitle
                    });
                    break;
            }
        }
    }
}
