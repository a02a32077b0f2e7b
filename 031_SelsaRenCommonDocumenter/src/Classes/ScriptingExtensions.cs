using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// The server-object pages and the snapshot creator start the scripting model on their connection, which is a Microsoft.Data.SqlClient one
    /// (036); the model takes System.Data.SqlClient connections or a metadata source.
    /// </summary>
    internal static class ScriptingExtensions
    {
        public static bool Init(this Scripting.Scripting scripting, Microsoft.Data.SqlClient.SqlConnection connection)
        {
            return scripting.Init(new SqlMetadataSource(connection.ConnectionString));
        }

        /// <summary>
        /// Writes the model to a snapshot file (the file form of CreateSnapshot2, which LoadSnapshot3 reads back).
        /// </summary>
        public static void CreateSnapshot3(this Scripting.Scripting scripting, string fileName)
        {
            using (var stream = System.IO.File.Create(fileName))
                scripting.CreateSnapshot2(stream);
        }
    }
}
