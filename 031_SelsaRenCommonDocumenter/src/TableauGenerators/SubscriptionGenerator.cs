/*
 * Writes the subscriptions section for the current site: a Subscriptions heading, a summary table
 * with one row per subscription, and then one property table per subscription. Generate logs its
 * start and end and fetches the shared metadata. It builds the summary from Site.Subscriptions,
 * then calls GenerateSubscriptionProperties, which walks the same collection again in the same
 * order. As a result, each detail table lines up with a summary row. SiteGenerator creates this
 * generator only when the site has at least one subscription.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.TableauLoader.AppLogic;
using SelsaRen.Common.TableauLoader.DataModels;


namespace SelsaRen.Common.Documenter.TableauGenerators
{
    internal class SubscriptionGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Static and shared by all instances; it is overwritten on every Generate call.
        /// </summary>
        public static TableauMetadataLoader m_serverMetadata = null;
        #region constructor
        public SubscriptionGenerator(TableauServerContex context)
            : base(context)
        {

        }

        #endregion

        internal override void Generate(DocumentGenerator generator)
        {

            Logger.Info("Subscriptions generation started");

            m_serverMetadata = TableauServerConnection.GetTableauServerMetadata();

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Subscriptions</h3>");

            generator.SetStyle(StyleTypes.TableCaption);
            // Three columns of 20.0 each inside a table of 95.0.
            generator.StartTable(new WidthDescription[] { new WidthDescription(20.0, true), new WidthDescription(20.0, true), new WidthDescription(20.0, true) }, new WidthDescription(95.0, true));
            generator.SaveStyle();
            // The first header cell is opened before RestoreStyle, so the header row is written in
            // caption style.
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Subject");
            generator.InsertCell();
            generator.Write("Content name");
            generator.InsertCell();
            generator.Write("ID");
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);
            #region User
            // One row per subscription; an empty collection leaves the table with only its header
            // row.
            foreach (Subscription sub in Site.Subscriptions)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(sub.Subject);
                generator.InsertCell();
                generator.InsertHyperlink(sub.ContentName);
                generator.InsertCell();
                generator.InsertHyperlink(sub.Id);
                generator.EndRow();
            }
            generator.EndTable();

            #endregion
            // Detail tables are written only after the summary table has been closed.
            GenerateSubscriptionProperties(generator);

            Logger.Info("Subscriptions generation finished");

        }
        /// <summary>
        /// Writes a label and a value as one row into the two-column table that is currently open.
        /// </summary>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }
        /// <summary>
        /// Starts and ends a separate two-column table for each subscription, so no table is left
        /// open when the next one begins.
        /// </summary>
        private void GenerateSubscriptionProperties(DocumentGenerator generator)
        {
            foreach (Subscription sub in Site.Subscriptions)
            {
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] { new WidthDescription(50.0, true), new WidthDescription(50.0, true) }, new WidthDescription(95.0, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // The subject is HTML-encoded before it enters the heading markup, so "Q1 & Q2"
                // becomes "Q1 &amp; Q2".
                generator.InsertHtml("<h4>" + System.Net.WebUtility.HtmlEncode(sub.Subject) + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                // Twelve rows in fixed order, with values written as the Subscription object gives
                // them.
                AddPropertyRow(generator, "ID", sub.Id);
                AddPropertyRow(generator, "Content name", sub.ContentName);
                AddPropertyRow(generator, "Subject", sub.Subject);
                AddPropertyRow(generator, "Content id", sub.ContentId);
                AddPropertyRow(generator, "Content type", sub.ContentType);
                AddPropertyRow(generator, "Schedule id", sub.ScheduleId);
                AddPropertyRow(generator, "Schedule last update", sub.ScheduleLastUpdate);
                AddPropertyRow(generator, "Schedule name", sub.ScheduleName);
                AddPropertyRow(generator, "Schedule next update", sub.ScheduleNextUpdate);
                AddPropertyRow(generator, "User display name", sub.UserDisplayName);
                AddPropertyRow(generator, "User id", sub.UserId);
                AddPropertyRow(generator, "User name", sub.UserName);
                generator.EndTable();
            }
        }
    }

}
