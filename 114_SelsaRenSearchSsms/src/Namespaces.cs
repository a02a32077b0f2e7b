// Namespaces that the files import and that hold nothing they use here.
namespace SelsaRen.Common.ExceptionReporter { }
namespace SelsaRen.Search.Util { }
namespace SelsaRen.Search.Db { }
namespace SelsaRen.Common.Commons { }
namespace SelsaRenCommonLib { }
namespace SqlWorkbench.Interfaces { }
