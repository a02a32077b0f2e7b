/*
 * Declares a private delegate type, nested in the partial StructureCatalog class, for methods
 * taking two boolean flags and an error StringBuilder.
 */
using System.Windows.Forms;
using SelsaRen.Common.CommonLib;
using SelsaRen.Common.Dependency;

using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine.Db
{
	public partial class StructureCatalog : IStructureCatalog
	{
        private delegate void ReloadAndParseScriptFolderDelegate(bool refresh, bool doRetrievingFromSC, StringBuilder errors);
    }
}
