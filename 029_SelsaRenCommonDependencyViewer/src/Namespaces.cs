// Namespaces the files import that hold nothing they use (no file of the first commit declares them).
namespace SelsaRen.Common.DependencyViewer.UI { }
namespace Crainiate.ERM4.Layouts { }
