/*
 * Builds the header text for an object node. GetSchemaTitle returns "schema." or
 * "database.schema.", and GetTitle returns the bare object name.
 */
using SelsaRen.Common.DependencyExplorer.Model;
using DependencyExplorer.Model.Database_Model;
using System.Text;

namespace SelsaRen.Common.DependencyExplorer.Utils
{
    class UtilNames
    {
        public static string GetSchemaTitle(ObjectModel objectModel)
        {
            var builder = new StringBuilder();

            // show database name unless DefaultDB or if only one database shown..
            if (!string.IsNullOrEmpty(DeContext.Instance.CurrentProject.Database) 
                & !objectModel.DatabaseName.Equals(DeContext.Instance.CurrentProject.Database)
                && !objectModel.DatabaseName.Equals("DefaultDb") & !DeContext.Instance.IsConsoleMode)
            {
                // Reached only when the project has a database, the object belongs to a different
                // one that is not named DefaultDb, and console mode is off. For example, project
                // Sales with an object in HR under schema dbo gives "HR.dbo.".
                builder.Append(objectModel.DatabaseName);
                builder.Append(".");
            }

            builder.Append(objectModel.SchemaName);
            builder.Append(".");

            return builder.ToString();
        }

        public static string GetTitle(ObjectModel objectModel) => objectModel.ObjectName;
    }
}
