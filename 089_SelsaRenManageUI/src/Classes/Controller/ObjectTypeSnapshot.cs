using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Manage.UI.Classes.Controller
{
    /// <summary>
    /// Contains no members in this file, yet it is called with GetCompObjectType and
    /// GetSnapObjectType.
    /// </summary>
    public partial class ObjectTypeSnapshot
    {
       
    }
}
