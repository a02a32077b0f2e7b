/*
 * Names the SharePoint service application proxy types by their full type name and gives each one
 * a display label. Every one of the 12 constants has a matching key in the label dictionary, so a
 * lookup with any constant's value succeeds.
 */
namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
    /// <summary>
    /// Holds no instance state. Const values are copied into calling code at compile time, so
    /// changing one takes effect only after the assemblies that use it are rebuilt.
    /// </summary>
    public class ServiceProxyTypes
    {
        public const string AccessServerWebServiceProxy = "Microsoft.Office.Access.Server.MossHost.AccessServerWebServiceProxy";
        public const string AccessServicesWebServiceProxy = "Microsoft.Office.Access.Services.MossHost.AccessServicesWebServiceProxy";
        public const string ApplicationRegistryServiceProxy = "Microsoft.Office.Server.ApplicationRegistry.SharedService.ApplicationRegistryServiceProxy";
        public const string ExcelServerWebServiceProxy = "Microsoft.Office.Excel.Server.MossHost.ExcelServerWebServiceProxy";
        public const string NotesWebServiceProxy = "Microsoft.Office.Server.Search.Administration.NotesWebServiceProxy";
        public const string PowerPointConversionServiceProxy = "Microsoft.Office.Server.PowerPoint.Administration.PowerPointConversionServiceProxy";
        public const string PsiServiceProxy = "Microsoft.Office.Project.Server.Administration.PsiServiceProxy";
        public const string SearchServiceProxy = "Microsoft.Office.Server.Search.Administration.SearchServiceProxy";
        public const string SPUsageServiceProxy = "Microsoft.SharePoint.Administration.SPUsageServiceProxy";
        public const string StateServiceProxy = "Microsoft.Office.Server.Administration.StateServiceProxy";
        public const string UserProfileServiceProxy = "Microsoft.Office.Server.Administration.UserProfileServiceProxy";
        public const string VisioGraphicsServiceProxy = "Microsoft.Office.Visio.Server.Administration.VisioGraphicsServiceProxy";

        /// <summary>
        /// Keys repeat the constant values as literals rather than referring to them, so a changed
        /// constant stops matching its label until the key is changed too. Matching is exact and
        /// case-sensitive. For example, SearchServiceProxy's value returns "Search Service
        /// Application Proxy", while an unlisted type name throws KeyNotFoundException through the
        /// indexer.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> UserFriendlyServiceProxyNames = new System.Collections.Generic.Dictionary<string, string>
        {
            { "Microsoft.Office.Server.PowerPoint.Administration.PowerPointConversionServiceProxy", "PowerPoint Conversion Service Application Proxy" },
            { "Microsoft.Office.Server.Administration.StateServiceProxy", "State Service Proxy" },
            { "Microsoft.Office.Access.Services.MossHost.AccessServicesWebServiceProxy", "Access Services Web Service Application Proxy" },
            { "Microsoft.Office.Access.Server.MossHost.AccessServerWebServiceProxy", "Access Services 2010 Web Service Application Proxy" },
            { "Microsoft.Office.Project.Server.Administration.PsiServiceProxy", "Project Services Application Proxy" },
            { "Microsoft.Office.Server.Search.Administration.NotesWebServiceProxy", "Lotus Notes Connector Proxy" },
            { "Microsoft.Office.Server.Administration.UserProfileServiceProxy", "User Profile Service Application Proxy" },
            { "Microsoft.Office.Visio.Server.Administration.VisioGraphicsServiceProxy", "Visio Graphics Service Application Proxy" },
            { "Microsoft.Office.Server.Search.Administration.SearchServiceProxy", "Search Service Application Proxy" },
            { "Microsoft.SharePoint.Administration.SPUsageServiceProxy", "Usage and Health Data Collection Proxy" },
            { "Microsoft.Office.Excel.Server.MossHost.ExcelServerWebServiceProxy", "Excel Services Application Web Service Application Proxy" },
            { "Microsoft.Office.Server.ApplicationRegistry.SharedService.ApplicationRegistryServiceProxy", "Application Registry Proxy" }
        };
    }
}
