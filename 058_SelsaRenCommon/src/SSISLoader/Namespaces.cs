// Namespaces the files import that hold no type of their own.
namespace SelsaRen.Common.SsisLoader.ElementLoaders { }
namespace SelsaRen.Common.SsisLoader.Exceptions { }
namespace SelsaRen.Common.SsisLoader.Filters { }
namespace SelsaRen.Common.SsisLoader.Packages { }
namespace SelsaRen.Common.SsisLoader.Prototypes { }
namespace SelsaRen.Common.SsisLoader.SILibLoader { }
namespace SelsaRen.Common.Licensing.Client { }
namespace SelsaRen.Common.SsisLoader.Extensions { }
