// Namespaces that files of this part import but take no type from; declared so that their using directives resolve.
namespace SelsaRen.Common.Documenter.Enums { }
namespace SelsaRen.Common.Documenter.Forms { }
namespace SelsaRen.Common.SSASLoader { }
namespace SelsaRen.Common.TableauAPI.UI { }
namespace Aspose.Words { }
namespace SelsaRen.Common.Documenter.BaseUI { }
