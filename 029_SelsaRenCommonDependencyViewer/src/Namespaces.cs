// Namespaces that files of this part import but take no type from; declared so that their using directives resolve.
namespace SelsaRen.Common.DependencyViewer.UI { }
namespace Crainiate.ERM4.Layouts { }
