/*
 * Writes the services section only when the Services option is set: an h2 heading and one table
 * with a row for every entry in FarmHelper.Services, giving its display name, type name and
 * status. Unlike the per-server tables, the header row is written whenever the option is on. An
 * empty service collection therefore still produces a table with only its header row.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
	class ServicesOnServerGenerator : Generator
	{
		internal override void Generate(DocumentGenerator generator)
		{
			if (!generator.Options.SharePointOptions.Services)
			{
				return;
			}

			Logger.Info("SharePoint services on server generation started");

			generator.SetStyle(StyleTypes.Header);
			generator.InsertHtml("<h2>" + SharePointStrings.SERVICES_ON_SERVER + "</h2>");
			generator.SetStyle(StyleTypes.SecondaryHeader);
			generator.SetStyle(StyleTypes.TableCaption);
			// Three columns at 33.33 each, totalling 99.99, inside a table set to 95.
			generator.StartTable(new[]
			{
				new WidthDescription(33.33, true),
				new WidthDescription(33.33, true),
				new WidthDescription(33.33, true)
			}, new WidthDescription(95, true));
			generator.SaveStyle();
			generator.InsertCell();
			generator.RestoreStyle();
			generator.Write(SharePointStrings.SERVICE_SERVER);
			generator.InsertCell();
			generator.Write(SharePointStrings.OBJECT_TYPE_NAME);
			generator.InsertCell();
			generator.Write(SharePointStrings.STATE);
			generator.EndRow();

			// Table is set once before the loop, so each row's SaveStyle/RestoreStyle pair returns
			// to it after opening the first cell.
			generator.SetStyle(StyleTypes.Table);
			foreach (SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceMetadata serviceOnServer in FarmHelper.Services)
			{
				generator.SaveStyle();
				generator.SetStyle(StyleTypes.Table);
				generator.InsertCell();
				generator.RestoreStyle();
				generator.InsertHyperlink(serviceOnServer.DisplayName);
				generator.InsertCell();
				generator.InsertHyperlink(serviceOnServer.TypeName);
				generator.InsertCell();
				// Status is rendered through ToString, so the text shown is whatever that type's
				// string form is.
				generator.InsertHyperlink(serviceOnServer.Status.ToString());
				generator.EndRow();
			}
			generator.EndTable();

			Logger.Info("SharePoint services on server generation finished");
		}

		private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
		{
			generator.InsertCell();
			generator.Write(property);
			generator.InsertCell();
			generator.Write(value);
			generator.EndRow();
		}
	}
}
