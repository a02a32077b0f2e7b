// Namespaces that the files import and that hold nothing they use here.
namespace SelsaRen.Common.ExceptionReporter { }
namespace SelsaRen.Search.Msvs.FlowWindow { }
namespace SelsaRen.Search.Ssms.Properties { }
namespace SelsaRen.Search.Util { }
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer { }
