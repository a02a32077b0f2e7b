// Namespaces that files of this part name in using directives but that hold no type any file uses.
namespace SelsaRen.Common.Shared { }
