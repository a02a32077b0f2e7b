/*
 * Looks up mapping information either from a mapped object or from its type, schema and name.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControlTool
{
    public interface IMappedObjects
    {
        IObjectMappingInfo GetObjectMapping(IMappedObject context);
        IObjectMappingInfo GetObjectMapping(SqlObjClass type, string schema, string name);
    }
}
