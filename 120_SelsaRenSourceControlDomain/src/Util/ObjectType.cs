/*
 * Holds the list of supported SQL object type names as one shared instance. ObjectType.Dictionary
 * is created once with the static class, and its constructor fills an ordered list with display
 * names from SqlHelper.SqlObjClassFullName plus the custom-scripts entry. ObjectTypeNames returns
 * that same list, so a change made by one caller is seen by every other user of
 * ObjectType.Dictionary.
 */
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Domain.Util
{
    /// <summary>
    /// Provide the object type of the SQL object
    /// </summary>
    public static class ObjectType
    {
        /// <summary>
        ///     Get the dictionary object with all supported SQL object types
        /// </summary>
        public static Dictionary Dictionary { get; } = new Dictionary();
    }

    /// <summary>
    /// Despite the name this is not a key-value map: it only wraps an ordered list of type names.
    /// </summary>
    public class Dictionary
    {
        //Additional types
        public const string CUSTOM_SCRIPTS = "Custom scripts";

        /// <summary>
        /// Keeps insertion order and holds 27 entries with repeats: Function appears five times,
        /// and AppRole, Queue and DataType twice each, so the list's length is not the number of
        /// distinct types and callers that need each name once must dedupe, e.g. with
        /// AddRangeNotDuplicate.
        /// </summary>
        List<string> m_sqlObjects = new List<string>();
        public Dictionary()
        {
            // Callers receive names in exactly this order; nothing sorts them.
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Queue));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Sequence));
            m_sqlObjects.Add(CUSTOM_SCRIPTS);
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Login));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Route));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Assembly));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.ExternalFileFormat));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Rule));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.SearchPropertyList));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.AppRole));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Function));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Synonym));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Default));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.AppRole));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Table));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Function));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Function));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Queue));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.DataType));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Procedure));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Function));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.RemoteServiceBinding));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Service));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Function));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.Schema));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.DataType));
            m_sqlObjects.Add(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SelsaRen.Common.Scripting.SqlObjClass.View));
        }

        /// <summary>
        /// Returns the live list rather than a copy, so adding to or removing from it changes the
        /// names every caller of the static instance sees.
        /// </summary>
        public List<string> ObjectTypeNames()
        {
            return m_sqlObjects;
        }
    }
}
