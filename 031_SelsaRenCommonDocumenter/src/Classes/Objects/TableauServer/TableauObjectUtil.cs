/*
 * Maps a Tableau object type to fixed display strings: a directory name, a plural label and a
 * singular label. Each lookup is a plain switch. Any type not listed, including group-independent
 * values added later, falls back to "Unknown".
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    public class TableauObjectUtil
    {
        /// <summary>
        /// Covers `Project`, `User`, `Group` and `Schedule` only, e.g. `Group` gives
        /// "TableauGroups".
        /// </summary>
        public static string GetTableauObjectTypeDirectoryString(TableauObjectType objectType)
        {
            switch (objectType)
            {
                case TableauObjectType.Project:
                    return "TableauProjects";
                case TableauObjectType.User:
                    return "TableauUsers";
                case TableauObjectType.Group:
                    return "TableauGroups";
                case TableauObjectType.Schedule:
                    return "TableauSchedules";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Plural labels; `Group` gives "Groups", the same text as
        /// `TableauGroupCollection.NodeName`.
        /// </summary>
        public static string GetTableauObjectTypePluralString(TableauObjectType objectType)
        {
            switch (objectType)
            {
                case TableauObjectType.Project:
                    return "Projects";
                case TableauObjectType.User:
                    return "Users";
                case TableauObjectType.Group:
                    return "Groups";
                case TableauObjectType.Schedule:
                    return "Schedules";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Singular labels used in page headers, e.g. `Group` gives "Group". `User` returns the
        /// lowercase "user".
        /// </summary>
        public static string GetTableauObjectTypeString(TableauObjectType objectType)
        {
            switch (objectType)
            {
                case TableauObjectType.Project:
                    return "Project";
                case TableauObjectType.User:
                    return "user";
                case TableauObjectType.Group:
                    return "Group";
                case TableauObjectType.Schedule:
                    return "Schedule";
                default:
                    return "Unknown";
            }
        }
    }
}
