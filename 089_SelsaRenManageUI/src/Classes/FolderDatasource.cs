// The console's server folders, the data source of the server tree and the folder lists.
using System.Collections.Generic;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.UI.Classes
{
    public class FolderDatasource : List<FolderInfo>
    {
    }
}
