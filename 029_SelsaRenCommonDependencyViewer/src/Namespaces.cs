// Namespaces the files import that hold nothing they use.
namespace SelsaRen.Common.DependencyViewer.UI { }
namespace Crainiate.ERM4.Layouts { }
