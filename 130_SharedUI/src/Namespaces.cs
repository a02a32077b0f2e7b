// Namespaces that files of this part import but take no type from; declared so that their using directives resolve.
namespace SelsaRen.Common.Model.Utils { }
