// Namespaces that files of this part import but take no type from; declared so that their using directives resolve.
namespace SelsaRen.Refactor.Profile { }
namespace SelsaRen.Refactor.Auxiliary { }
namespace SelsaRen.Refactor.History { }
namespace SelsaRen.Refactor.Plugins { }
namespace SelsaRen.Refactor.ModalForms.SurrogateKey { }
namespace SelsaRen.CodeQueries { }
namespace SelsaRen.Common.SqlServer.Vsintegrationhelpers { }
namespace SelsaRen.Refactor.Helpers { }
namespace SsmsLibrary { }
namespace SelsaRen.Activation.UI.Misc { }
namespace SelsaRen.Refactor.Ssms.Forms { }
namespace SelsaRen.Common.ExceptionReporter { }
