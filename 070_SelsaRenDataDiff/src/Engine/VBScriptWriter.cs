using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// Builds a VBScript that opens an ADO connection and runs each T-SQL batch in order, stopping
    /// at the first failing batch.
    /// </summary>
    public static class VBScriptWriter
    {
        /// <summary>
        /// Construct
        /// </summary>
        public static string ToVBScript(string tsql, string connectionString)
        {
            StringBuilder sb = new StringBuilder();
            // VBScript wraps the run in its own transaction only if the script lacks its own. The
            // detection requires both "BEGINTRAN" (no space) and "COMMIT".
            bool blnNoTrans = !TransactionProcessing(tsql);

            sb.Append(VBScriptHeader(connectionString, blnNoTrans));
            long lngCount = 0;
            StringBuilder sbSql = new StringBuilder();

            // Splitting on both \r and \n yields empty pieces between CR and LF. Those pieces are
            // skipped below, so blank lines vanish from batches.
            foreach (string tok in tsql.Split("\r\n".ToCharArray()))
            {
                // A line that is only GO, in any case, ends a batch. GO with surrounding spaces or
                // a comment is kept as SQL.
                if (tok.ToUpper(CultureInfo.InvariantCulture) == "GO")
                {
                    if (sbSql.Length > 0)
                    {
                        lngCount++;
                        sb.Append(RawVBScriptFromTSQLBatch(sbSql.ToString(), (int)lngCount));
                    }
                    sbSql.Length = 0;
                }
                else
                {
                    if (tok.Length > 0)
                    {
                        if (sbSql.Length > 0)
                        {
                            //All tok, despite it's origin, are line end pieces 
                            //of the original T-SQL script and we need to add them back
                            sbSql.Append("\r\n");
                        }
                        // Lines are trimmed, so leading indentation in the T-SQL is lost.
                        sbSql.Append(tok.Trim());
                    }
                }
            }

            // Text after the last GO becomes a final batch. A script ending in GO adds no empty
            // batch, and an empty batch between GO lines is skipped.
            if (sbSql.Length > 0)
            {
                lngCount++;
                sb.Append(RawVBScriptFromTSQLBatch(sbSql.ToString(), (int)lngCount));
            }

            sb.Append(VBScriptFooter());

            return sb.ToString();
        }

        /// <summary>
        /// We need some batch collection functionality, as provided by SMO
        /// </summary>
        private static string RawVBScriptFromTSQLBatch(string tsql, int batchNum)
        {
            bool blnFirstRowsHandled = false;

            System.Text.StringBuilder sb = new StringBuilder();

            string strMy = tsql;

            //Batches holding the transaction handling block are replaced by the ERR_HANDLING_BLOCK constant
            if (strMy.IndexOf("-- TRANSACTION HANDLING", StringComparison.OrdinalIgnoreCase) == -1 &&
                strMy.IndexOf("IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END", StringComparison.OrdinalIgnoreCase) == -1)
            {
                foreach (string tok in strMy.Split("\r\n".ToCharArray()))
                {
                    if (tok.Length > 0)
                    {
                        string strMy2 = tok;

                        // Quotes are doubled for VBScript string literals. Each line becomes its
                        // own statement to avoid one over-long literal.
                        strMy2 = tok.Replace("\"", "\"\"");

                        if (blnFirstRowsHandled)
                            sb.Append("   sql=sql & \"" + strMy2 + "\" & vbCrLf");
                        else
                            sb.Append("   sql=\"" + strMy2 + "\" & vbCrLf");

                        blnFirstRowsHandled = true;
                    }
                    else
                    {
                        sb.Append(SqlHelper.CR);
                    }
                }

                // Strips the last " & vbCrLf" (9 characters) so the batch does not end with an
                // extra line break.
                if (blnFirstRowsHandled && sb.Length > 9)
                {
                    if (sb.ToString().EndsWith(" & vbCrLf", StringComparison.OrdinalIgnoreCase))
                    {
                        sb.Remove(sb.Length - 9, 9);
                    }
                    sb.Append(SqlHelper.CR);
                }

                sb.Append(SqlHelper.CR + "   objBatchesCollection.Add " + batchNum + ", sql" + SqlHelper.CR + SqlHelper.CR);
            }
            //No need to run through the tsql if we can detect beforehand that the error handling block is needed
            else
            {
                // The guard batch is stored as the shared constant instead of being rebuilt line
                // by line.
                sb.Append(SqlHelper.CR + "   objBatchesCollection.Add " + batchNum + ", ERR_HANDLING_BLOCK" + SqlHelper.CR + SqlHelper.CR);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Does the passed in tsql script
        /// have any transaction related statements
        /// </summary>
        /// <param name="tsql"></param>
        /// <returns>true, if the tsql script 
        /// has any transaction related statements</returns>
        private static bool TransactionProcessing(string tsql)
        {
            if ((tsql.IndexOf("BEGINTRAN", StringComparison.OrdinalIgnoreCase) > -1) &&
                (tsql.IndexOf("COMMIT", StringComparison.OrdinalIgnoreCase) > -1))
            return true;

            return false;
        }

        /// <summary>
        /// VBScript footer
        /// </summary>
        private static string VBScriptFooter()
        {
            // Closes FillBatchesCollection, which VBScriptHeader opens. The batch lines must go
            // between the two.
            return "End Sub 'FillBatchesCollection" + SqlHelper.CR + SqlHelper.CR;
        }

        /// <summary>
        /// VBScript header
        /// </summary>
        private static string VBScriptHeader(string connectionString, bool blnAddTranHandler)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("Option Explicit" + SqlHelper.CR + SqlHelper.CR);
            sb.Append("Call StartScript" + SqlHelper.CR + SqlHelper.CR);
            sb.Append("Private Sub StartScript" + SqlHelper.CR + SqlHelper.CR);

            // Quotes in the connection string are doubled to keep the VBScript literal valid. The
            // value is written into the file as is.
            sb.Append("   Const CONNECTION_STRING=\"" + connectionString.Replace("\"", "\"\"") + "\"" + SqlHelper.CR + SqlHelper.CR);

            sb.Append("   On Error Resume Next" + SqlHelper.CR + SqlHelper.CR);

            sb.Append("   Dim objCn" + SqlHelper.CR);
            sb.Append("   Dim objBatchesCollection" + SqlHelper.CR);
            sb.Append("   Dim strBatch" + SqlHelper.CR);
            sb.Append("   Dim lngBatchNum" + SqlHelper.CR + SqlHelper.CR);

            sb.Append("   Set objBatchesCollection = CreateObject(\"Scripting.Dictionary\")" + SqlHelper.CR);
            sb.Append("   Set objCn = CreateObject(\"ADODB.Connection\")" + SqlHelper.CR);
            sb.Append("   objCn.ConnectionString =CONNECTION_STRING" + SqlHelper.CR);
            sb.Append("   objCn.Open" + SqlHelper.CR + SqlHelper.CR);

            sb.Append("   Call FillBatchesCollection(objBatchesCollection)" + SqlHelper.CR + SqlHelper.CR);

            //Use transaction handling in VBScript
            if (blnAddTranHandler)
                sb.Append("   objCn.Execute \"BEGIN TRAN\"" + SqlHelper.CR);

            sb.Append("   For Each lngBatchNum in objBatchesCollection.Keys" + SqlHelper.CR);
            sb.Append("      strBatch=objBatchesCollection.Item(lngBatchNum)" + SqlHelper.CR);
            // Error trapping is switched on only around Execute, so Err reflects only that batch.
            // It is switched off again after the check.
            sb.Append("      On Error Resume Next" + SqlHelper.CR);
            sb.Append("      objCn.Execute strBatch" + SqlHelper.CR);
            sb.Append("      If Err<>0 Then" + SqlHelper.CR);
            sb.Append("         MsgBox \"Error in batch num=\" & lngBatchNum & \":\" & vbCrLf & Err.Description" + SqlHelper.CR);
            // NOEXEC is turned off first so the ROLLBACK actually runs if a guard had set NOEXEC
            // on.
            sb.Append("         objCn.Execute \"SET NOEXEC OFF IF @@TRANCOUNT>0 ROLLBACK\"" + SqlHelper.CR);
            sb.Append("         Exit Sub" + SqlHelper.CR);
            sb.Append("      End If" + SqlHelper.CR);
            sb.Append("      On Error Goto 0" + SqlHelper.CR);
            sb.Append("   Next" + SqlHelper.CR + SqlHelper.CR);

            //Use transaction handling in VBScript
            if (blnAddTranHandler)
                sb.Append("   objCn.Execute \"COMMIT\"" + SqlHelper.CR);

            sb.Append("   MsgBox \"Script completed successfully\"" + SqlHelper.CR);

            sb.Append("End Sub 'StartScript" + SqlHelper.CR + SqlHelper.CR);

            //VB script will complain if the sql string is too long and will require us to use && or & etc. operators
            //Here we have the passed in tsql being broken into VBScript-sized pieces

            sb.Append("Private Sub FillBatchesCollection(ByRef objBatchesCollection)" + SqlHelper.CR + SqlHelper.CR);

            sb.Append("   Dim sql" + SqlHelper.CR + SqlHelper.CR);

            //Used to speed things up - is a copy of SqlHelper.ERRHNDL_BLOCK_WITHOUT_COMMENT_SINGLE_LINE minus the GO,
            //as it does not matter for the generated VBScript
            sb.Append("   Const ERR_HANDLING_BLOCK=\"IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END\"" + SqlHelper.CR + SqlHelper.CR);

            return sb.ToString();
        }
    }
}
