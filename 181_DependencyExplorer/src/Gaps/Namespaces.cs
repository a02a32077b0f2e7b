// Namespaces the files import that hold nothing they use (no file of the first commit declares them).
namespace DependencyExplorer.View.Utils { }
namespace DependencyExplorer.View.Styles.NodeExtensions { }
namespace SelsaRen.Common.Core { }
namespace SelsaRen.Common.MsSQL.Db.MsSqlDataSets { }
namespace SelsaRen.Common.DependencyExplorer.UI.Dialogs.OptionDialog { }
