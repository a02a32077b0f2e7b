// The object types a linked database maps to files (the default map's types), read by the map setter and the linking screens.
using System.Linq;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.SC.Cache
{
    public partial class ScConnectionInfoEx
    {
        public static SqlObjClass[] SupportedObjectTypes
        {
            get { return new DbTypeToFileNameMap().SupportedTypes.ToArray(); }
        }
    }
}
