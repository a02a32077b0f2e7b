// Namespaces that the loader imports and that hold nothing it uses.
namespace SelsaRen.Common.ExceptionReporter { }
namespace SelsaRen.Search.Local { }
