/*
 * Writes the system settings part of the document: an h2 heading, then farm management output and
 * then e-mail and SMS output, each only when its option is on. With both options off it returns
 * before logging or writing anything, so no bare heading is left.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.SharePointGenerators.System_settings
{
    internal class SystemSettingsGenerator : Generator
    {
        internal override void Generate(DocumentGenerator generator)
        {
            if (!generator.Options.SharePointOptions.FarmManagement && !generator.Options.SharePointOptions.EmailAndTextMessagesSms)
            {
                return;
            }

            Logger.Info("SharePoint system settings generation started");

            generator.InsertHtml("<h2>" + SharePointStrings.SYSTEM_SETTINGS + "</h2>");

            if (generator.Options.SharePointOptions.FarmManagement)
            {
                // This runs before the e-mail and SMS section, so farm management content comes
                // first under the heading.
                new FarmManagementGenerator().Generate(generator);
            }

            if (generator.Options.SharePointOptions.EmailAndTextMessagesSms)
            {
                new EmailAndSmsGenerator().Generate(generator);
            }

            Logger.Info("SharePoint system settings generation finished");
        }
    }
}
