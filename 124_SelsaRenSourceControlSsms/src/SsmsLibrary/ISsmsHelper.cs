using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    /// <summary>
    /// Provides several operations regarding SSMS.
    /// </summary>
    internal interface ISsmsHelper
    {
        /// <summary>
        /// Checks the database in.
        /// </summary>
        /// <param name="info">Sql database context.</param>
        /// <param name="cpo">Changed object from the source control.</param>
        /// <param name="databaseName">Database name in which the object is running.</param>
        void CheckInQuery(ISqlDataContext info, ICommitPageObject cpo, string databaseName);
    }
}
