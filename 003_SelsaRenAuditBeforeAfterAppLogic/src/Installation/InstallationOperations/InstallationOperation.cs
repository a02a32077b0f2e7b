namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// A single piece of SQL which is installed as part of the installation process 
    /// </summary>
    public class InstallationOperation
    {
        /// <summary>
        /// Creates an instance of the InstallationOperation class
        /// </summary>
        /// <param name="installationSQL">The SQL needed to assist with the installation</param>
        /// <param name="forceOutsideOfTransaction">Requires the operation to be performed outside of a transaction</param>
        public InstallationOperation(string installationSQL, bool forceOutsideOfTransaction = false)
        {
            // Defaults to running inside the job's transaction.
            InstallationSQL = installationSQL;
            ForceOutsideOfTransaction = forceOutsideOfTransaction;
        }

        /// <summary>
        /// Gets whether to cause the operation to be executed outside of a transaction (implicit commit)
        /// </summary>
        public bool ForceOutsideOfTransaction
        {
            // The job runs every operation up to the last flagged one outside the transaction, not
            // only the flagged ones.
            get;
            private set;
        }

        /// <summary>
        /// Gets the SQL for the operation
        /// </summary>
        public string InstallationSQL
        {
            get;
            private set;
        }
    }
}
