/*
 * Writes the application management part of the document: an h2 heading, then web application,
 * site collection, service application and database sections, each produced by its own generator
 * and only when its option is on. When all four options are off it returns before logging or
 * writing anything, so the document never gets a bare heading.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.SharePointLoader.Code.Extensions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.SharePointGenerators.ApplicationManagement
{
    internal class ApplicationManagementGenerator : Generator
    {
        #region methods

        internal override void Generate(DocumentGenerator generator)
        {
            if (!generator.Options.SharePointOptions.WebApplications && !generator.Options.SharePointOptions.SiteCollections && !generator.Options.SharePointOptions.ServiceApplications && !generator.Options.SharePointOptions.Databases)
            {
                return;
            }

            Logger.Info("SharePoint application management generation started");

            generator.InsertHtml("<h2>" + SharePointStrings.APPLICATION_MANAGEMENT + "</h2>");

            if (generator.Options.SharePointOptions.WebApplications)
            {
                // The sub-generators all write into the same DocumentGenerator, so their output
                // follows the heading in this fixed order.
                new WebApplicationsGenerator().Generate(generator);
            }
            if (generator.Options.SharePointOptions.SiteCollections)
            {
                new SiteCollectionsGenerator().Generate(generator);
            }
            if (generator.Options.SharePointOptions.ServiceApplications)
            {
                new ServiceApplicationsGenerator().Generate(generator);
            }
            if (generator.Options.SharePointOptions.Databases)
            {
                new DatabasesGenerator().Generate(generator);
            }

            Logger.Info("SharePoint application management generation finished");
        }

        #endregion
    }
}
