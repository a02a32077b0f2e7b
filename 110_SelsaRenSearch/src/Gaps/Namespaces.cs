// Namespaces that the files import and that hold nothing they use here.
namespace SelsaRen.Common.Shared.Helpers { }
namespace SelsaRen.Search.DatabaseDataAccessLayer { }
namespace DevExpress.XtraTreeList { }
