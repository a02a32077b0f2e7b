// Namespaces that the add-in imports but takes no type from; declared so that their using directives resolve.
namespace SelsaRen.Common.Analytics { }
namespace SelsaRen.Common.Extensibility.Serialization { }
namespace SelsaRen.Common.Extensibility.Update { }
namespace SelsaRen.Common.IDbManager.Serializations { }
namespace SelsaRen.Common.UI.Interfaces { }
