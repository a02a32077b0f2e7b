/*
 * Delegate signatures let callers supply script retrieval by path or object info, version
 * application given a temp path, and native source-control item lookup by type, schema and name.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControl.SC.Interfaces;

namespace SelsaRen.SourceControlUI.UI
{
    public delegate string GetObjectScriptFromPath(string objectPath, IDatabaseMappingInfo dmi);
    public delegate string GetObjectScript(SqlObjectInfo info);
    public delegate void ApplyVersion(string objectPath, IDatabaseMappingInfo dmi, string tempPath);
    public delegate NativeSCItem GetOmi(IDatabaseMappingInfo dmi, SqlObjClass type, string schema, string name);
}
