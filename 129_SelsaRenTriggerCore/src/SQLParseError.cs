/*
 * Turns SqlError records into display text. SQLExecuteError formats server messages by severity,
 * SQLParseError formats errors from a failed script, and both fill the ErrorDesc that
 * SqlConnectionErrorHelper collects and prints.
 */
using System;
using System.Data.SqlClient;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Trigger.Core
{
    public class SQLError
    {
        private string m_strErrorDesc;

        public string ErrorDesc
        {
            get { return m_strErrorDesc; }
            set { m_strErrorDesc = value; }
        }
    }


    public class SQLExecuteError : SQLError
    {
        private int m_intLineNumber;
        private int m_intSeverity;
        private SqlError m_objError;

        public SQLExecuteError(SqlError error, int LineNumber, string ConnectionString)
        {
            m_objError = error;

            m_intLineNumber = LineNumber;
            m_intSeverity = error.Class;

            if (m_intSeverity >= 15)
            {
                ErrorDesc = Environment.NewLine
                    + "Server: Msg " + error.State + ", Severity " + m_intSeverity + Environment.NewLine
                    + error.Message + Environment.NewLine;

                if (LineNumber > 0) ErrorDesc = Environment.NewLine + "Script line #" + LineNumber + ErrorDesc;
            }
            else if (m_intSeverity == 0) ErrorDesc = error.Message;
        }

        public int Severity
        {
            get { return m_intSeverity; }
        }
    }

    public class SQLParseError : SQLError
    {
        private int m_intLineNumber;
        private SqlError m_objError;

        public SQLParseError(SqlError error, int LineNumber)
        {
            m_objError = error;

            m_intLineNumber = LineNumber;

            // Any nonzero class uses the same block layout as SQLExecuteError, with the "Script
            // line" prefix only for positive line numbers; class 0 yields the bare message.
            if (error.Class > 0)
            {
                ErrorDesc = "SQL Error @" + error.State.ToString("0000000000") + Environment.NewLine
                    + "Script line #" + LineNumber + ": " + error.Message;

                ErrorDesc = Environment.NewLine
                    + "Server: Msg " + error.State + ", Severity " + error.Class + Environment.NewLine
                    + error.Message + Environment.NewLine;

                if (LineNumber > 0) ErrorDesc = Environment.NewLine + "Script line #" + LineNumber + ErrorDesc;
            }
            else
                ErrorDesc = error.Message;
        }
    }
}
