// Namespaces that files of this part import but take no type from; declared so that their using directives resolve.
namespace SelsaRen.Refactor.Profile { }
namespace SelsaRen.Refactor.Util { }
namespace SelsaRen.Refactor.OptionsWindow { }
namespace SelsaRen.Refactor.OptionsWindow.ObjectQualification { }
namespace SelsaRen.Refactor.OptionsWindow.Formatting { }
namespace SelsaRen.Refactor.Managers { }
namespace SelsaRen.Refactor.ResultInformation { }
namespace SelsaRen.Refactor.ClientCode { }
namespace SelsaRen.Common.Health.SchemaHealthCheck { }
namespace SelsaRen.Common.ExceptionReporter { }
namespace SelsaRen.Common.ExceptionCommon { }
namespace SelsaRen.Common.DataAccess { }
namespace SelsaRen.Common.Data { }
