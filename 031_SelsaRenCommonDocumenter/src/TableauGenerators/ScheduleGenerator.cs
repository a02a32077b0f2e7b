/*
 * Builds the Schedules section of a generated document from the schedules of the site that the
 * base class exposes as Site. Generate writes a summary table with the name, frequency and ID of
 * each schedule and closes it. It then calls GenerateScheduleProperties, which writes one
 * Property/Value table per schedule in the same order. The code follows the same table and style
 * sequence as the project section and keeps the server metadata in a static field.
 */
using System.Net;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.TableauLoader.AppLogic;

namespace SelsaRen.Common.Documenter.TableauGenerators
{
    internal class ScheduleGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Static, so one value is shared by every ScheduleGenerator and is replaced with fresh
        /// metadata at the start of each Generate call.
        /// </summary>
        public static TableauMetadataLoader m_serverMetadata;

        public ScheduleGenerator(TableauServerContex context) : base(context)
        {
        }

        /// <summary>
        /// The summary table is ended before the property tables start. With no schedules, the
        /// summary holds only its caption row and the properties step writes nothing.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Schedule generation started");

            m_serverMetadata = TableauServerConnection.GetTableauServerMetadata();

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Schedules</h3>");

            generator.SetStyle(StyleTypes.TableCaption);
            // Three widths for the name, frequency and ID cells opened in each row.
            generator.StartTable(new WidthDescription[]
                {
                    new WidthDescription(20, true),
                    new WidthDescription(20, true),
                    new WidthDescription(20, true)
                }
                , new WidthDescription(95, true));
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Schedule name");
            generator.InsertCell();
            generator.Write("Frequency");
            generator.InsertCell();
            generator.Write("ID");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            foreach (TableauLoader.DataModels.Schedule schedule in Site.Schedules)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(schedule.Name);
                generator.InsertCell();
                generator.InsertHyperlink(schedule.Frequency);
                generator.InsertCell();
                generator.InsertHyperlink(schedule.Id);
                generator.EndRow();
            }

            generator.EndTable();

            GenerateScheduleProperties(generator);
            Logger.Info("Schedule generation finished");
        }

        /// <summary>
        /// Writes a label cell and a value cell and ends the row, inside whichever table the caller
        /// has open.
        /// </summary>
        private static void AddPropertyRow(
            DocumentGenerator generator,
            string property,
            string value)
        {
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        /// <summary>
        /// One table per schedule, headed by the encoded schedule name at h4, followed by nine
        /// property rows from name through next run.
        /// </summary>
        private void GenerateScheduleProperties(DocumentGenerator generator)
        {
            foreach (TableauLoader.DataModels.Schedule schedule in Site.Schedules)
            {
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[]
                    {
                        new WidthDescription(50, true),
                        new WidthDescription(50, true)
                    }
                    , new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // HtmlEncode keeps a name like "A<B" from being read as markup by writing it as
                // "A&lt;B".
                generator.InsertHtml("<h4>" + WebUtility.HtmlEncode(schedule.Name) + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                AddPropertyRow(generator, "Schedule name", schedule.Name);
                AddPropertyRow(generator, "Schedule id", schedule.Id);
                AddPropertyRow(generator, "State", schedule.State);
                AddPropertyRow(generator, "Task type", schedule.Type);
                AddPropertyRow(generator, "Priority", schedule.Priority);
                AddPropertyRow(generator, "Frequency", schedule.Frequency);
                AddPropertyRow(generator, "Date created", schedule.CreatedAt);
                AddPropertyRow(generator, "Last update", schedule.UpdatedAt);
                AddPropertyRow(generator, "Next run", schedule.NextRunAt);
                generator.EndTable();
            }
        }
    }
}
