// Namespaces that the files import and that hold nothing they use here.
namespace SelsaRen.Common.Shared.Helpers { }
namespace SelsaRen.Search.DatabaseDataAccessLayer { }
namespace SelsaRen.Search.Import { }
namespace SelsaRen.Common.UI.Helpers { }
namespace DevExpress.XtraTreeList.Nodes { }
namespace SelsaRen.Search.Enums { }
namespace SelsaRen.Search.UserMessages { }
namespace SelsaRen.Common.Formatting.Controls.Comparison { }
namespace SelsaRen.Common.Sql { }
namespace SelsaRen.Common.Utils { }
