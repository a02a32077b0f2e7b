// Namespaces that files of this part import but take no type from; declared so that their using directives resolve.
namespace SelsaRen.Common.Logging.Enums { }
namespace SelsaRen.Common.Classes { }
namespace SelsaRen.Common.Cryptography { }
namespace SelsaRen.Common.Manager { }
namespace SelsaRen.Common.Shared { }
namespace SelsaRen.Common.Serializable { }
namespace SelsaRen.Manage.Shared.Servers { }
namespace SelsaRen.Manage.Shared.Classes.Helpers.SqlServer { }
namespace SelsaRen.Manage.Agent.Properties { }
