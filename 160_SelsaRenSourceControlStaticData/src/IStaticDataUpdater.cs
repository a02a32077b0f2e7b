using System;

namespace SelsaRen.SourceControl.StaticData
{
    public interface IStaticDataUpdater
    {
        /// <summary>
        /// Communicates log messages
        /// </summary>
        event LogMessageHandler Logging;

        /// <summary>
        /// Checks if operation has been canceled
        /// </summary>
        event CheckIfCanceledHandler CheckIfCancel;

        /// <summary>
        /// Update static data
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <param name="progressBar">Progress bar</param>
        void UpdateStaticData(string connectionString, ISetProgress progressBar);

        /// <summary>
        /// Rollbacks transaction
        /// </summary>
        void RollbackTransaction();

        /// <summary>
        /// Initializes progress step
        /// </summary>
        /// <param name="stepName">Name of progress step</param>
        void InitializeProgressStep(string stepName);
    }
}
