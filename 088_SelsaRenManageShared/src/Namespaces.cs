// Namespaces that files of this part import but take no type from; declared so that their using directives resolve.
namespace Microsoft.ReportingServices.WebServer { }
namespace Microsoft.ReportingServices.WebServer.Enums { }
namespace SelsaRen.Common.Discovery.Utils { }
