/*
 * Declares a disposable SQL session that runs raw query text and returns a single value, a row, a
 * table or a presence flag, with explicit transaction control.
 */
using System;
using System.Data;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility
{
    public interface IDBAccess : IDisposable
    {
        void Connect(string connectionString);
        bool RecordPresent(string query);
        object QuerySingleValue(string query);
        DataTable QueryTable(string query);
        DataRow QueryRow(string query);
        /// <summary>
        /// Callers put ExecNonQuery calls between this and CommitTransaction, and roll back in a
        /// catch before rethrowing.
        /// </summary>
        void StartTransaction();
        void ExecNonQuery(string p);
        void CommitTransaction();
        void RollbackTransaction();
    }
}
