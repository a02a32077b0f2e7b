// Namespaces that files of this part import but take no type from; declared so that their using directives resolve.
namespace SelsaRen.Common.Code.Extension { }
namespace SelsaRen.Common.SharePointLoader.Code.Core { }
namespace SelsaRen.Common.SharePointLoader.Code.Helper.Administration { }
namespace SelsaRen.Common.SharePointLoader.Code.Validators.Services { }
namespace SelsaRen.Common.SharePointLoader.Corrector { }
namespace SelsaRen.Common.SharePointLoader.Data.Adapter { }
namespace SelsaRen.Common.SharePointLoader.Data.Database { }
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Diagnostics { }
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Platform { }
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Servers { }
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Accounts { }
namespace SelsaRen.Common.Shared { }
