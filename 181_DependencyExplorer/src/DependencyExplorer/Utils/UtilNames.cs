using System.Text;
using DependencyExplorer.Model;
using DependencyExplorer.Model.Database_Model;

namespace DependencyExplorer.Utils
{
  /// <summary>
  ///   Static methods for instance managment of names  
  /// </summary>
  internal class UtilNames
  {
      /// <summary>
      ///   Extract object name from parameter and retun it
      /// </summary>
      /// <param name="objectModel">ObjectModel</param>
      public static string GetTitle(ObjectModel objectModel)
      {
          // Returns only the bare object name; callers that need the schema or database prefix
          // combine it with GetSchemaTitle.
          string fullObjectName = objectModel.ObjectName;

          return fullObjectName;
      }

      /// <summary>
      ///   Build the schema prefix of the object, with the database name when it differs from the current one
      /// </summary>
      /// <param name="objectModel">ObjectModel</param>
      public static string GetSchemaTitle(ObjectModel objectModel) 
      {
          var schemaTitle = new StringBuilder();

          // The database prefix is added only when a current project database is set, the object
          // lies in another database that is not "DefaultDb", and the tool is not in console mode.
          // DatabaseName must not be null here.
          if ((!string.IsNullOrEmpty(DeContext.Instance.CurrentProject.Database)) & (!objectModel.DatabaseName.Equals(DeContext.Instance.CurrentProject.Database)) 
              && (!objectModel.DatabaseName.Equals("DefaultDb"))& (!DeContext.Instance.IsConsoleMode))
          {
              schemaTitle.Append(objectModel.DatabaseName);
              schemaTitle.Append(".");
          }

          // The schema part is always appended, so the result ends with a dot, for example "dbo."
          // or "Sales.dbo.".
          schemaTitle.Append(objectModel.SchemaName);
          schemaTitle.Append(".");
          return schemaTitle.ToString();
      }
  }
}
