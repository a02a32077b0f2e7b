/*
 * Turns a T-SQL script into a standalone VBScript that runs it batch by batch over an ADO
 * connection. ToVBScript splits the script on GO lines and appends the header, then one dictionary
 * entry per batch, then the footer. The header opens the FillBatchesCollection sub that the batch
 * entries fill and the footer closes, so the three parts must be appended in that order. The
 * generated StartScript runs the batches in key order; on the first error it shows a message,
 * rolls back any open transaction and stops.
 */
using System.Text;

namespace SelsaRen.Diff.Engine.Helper
{
  public class VBScriptWriter
  {
    public static string ToVBScript(string TSQL, string connectionString)
    {
      StringBuilder sbVbs=new StringBuilder();
      // True when the script lacks the BEGINTRAN and COMMIT pair, in which case the header wraps
      // all batches in BEGIN TRAN and COMMIT.
      bool blnAddTranprocessing=!TransactionProcessing(TSQL);

      sbVbs.Append(VBScriptHeader(connectionString,blnAddTranprocessing));
      int intBatchNum=0;
      StringBuilder sbTsql=new StringBuilder();
      // Splitting on both characters makes each CRLF yield an empty entry, which the Length check
      // drops; only a line equal to GO in any case ends a batch, while other lines are trimmed and
      // joined with CRLF.
      foreach(string str in TSQL.Split("\r\n".ToCharArray()))
        if(str.ToUpper() != "GO")
          {
          if(str.Length > 0)
            {
            if(sbTsql.Length > 0)
              sbTsql.Append("\r\n");
            sbTsql.Append(str.Trim());
            }
          }
        else
          {
          if(sbTsql.Length > 0)
            {
            intBatchNum++;
            sbVbs.Append(RawVBScriptFromTSQLBatch(sbTsql.ToString(),intBatchNum));
            }
          // Clears the buffer so the next batch starts empty; an empty batch between two GO lines
          // is skipped.
          sbTsql.Length=0;
          }

      // Text after the last GO, or a whole script with no GO line, forms the final batch.
      if(sbTsql.Length>0)
        {
        intBatchNum++;
        sbVbs.Append(RawVBScriptFromTSQLBatch(sbTsql.ToString(),intBatchNum));
        }

      sbVbs.Append(VBScriptFooter());

      return sbVbs.ToString();
    }

    private static string RawVBScriptFromTSQLBatch(string TSQL,int BatchNum)
    {
      bool blnFirst=false;
      StringBuilder sb=new StringBuilder();
      string strScript=TSQL;


      //Do not process TransactionHandler
      if(strScript.IndexOf("-- TRANSACTION HANDLING",System.StringComparison.Ordinal)==-1 && strScript.IndexOf(
        "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END" ,
        System.StringComparison.Ordinal) == -1)
        {
        //add new line for every script line
        foreach(string str in strScript.Split("\r\n".ToCharArray()))
          if(str.Length > 0 )
            {
            string newString=str;

            //escape "
            newString=str.Replace("\"" ,"\"\"");

            // The first non-empty line assigns sql and later ones append to it; each empty split
            // entry only adds a line break to the VBScript.
            if(blnFirst)
              sb.Append("   sql=sql & \"" + newString + "\" & vbCrLf");
            else
              sb.Append("   sql=\"" + newString + "\" & vbCrLf");
            blnFirst=true;
            }
          else
            {
            sb.Append("\r\n");
            }
        //if has script remove last VbCrLf
        if(blnFirst && sb.Length>9)
          {
          // Drops the nine-character " & vbCrLf" from the last line, so the batch "A\r\nB" becomes
          // sql="A" & vbCrLf, then sql=sql & "B" with no trailing break.
          if(sb.ToString().EndsWith(" & vbCrLf",System.StringComparison.OrdinalIgnoreCase))
            sb.Remove(sb.Length-9,9);
          sb.Append("\r\n");
          }
        // Batch numbers start at 1 and rise by one per batch, so the dictionary keys fix the
        // execution order.
        sb.Append("\r\n   objBatchesCollection.Add " + BatchNum.ToString() + ", sql\r\n\r\n");
        }
      else
        {
        sb.Append("\r\n   objBatchesCollection.Add " + BatchNum.ToString() + ", ERR_HANDLING_BLOCK\r\n\r\n");
        }

      return sb.ToString();
    }

    private static bool TransactionProcessing(string TSQL)
    {
      if(TSQL.IndexOf("BEGINTRAN",System.StringComparison.OrdinalIgnoreCase)>-1
        && TSQL.IndexOf("COMMIT" ,System.StringComparison.OrdinalIgnoreCase)>-1)
        return true;

      return false;
    }

    private static string VBScriptFooter()
    {
      return "End Sub 'FillBatchesCollection\r\n\r\n";
    }

    private static string VBScriptHeader(string ConnectionString,bool blnAddTranHandler)
    {
      StringBuilder sh=new StringBuilder();

      sh.Append("Option Explicit\r\n\r\n");
      sh.Append("Call StartScript\r\n\r\n");
      sh.Append("Private Sub StartScript\r\n\r\n");
      sh.Append("   Const CONNECTION_STRING=\"" + ConnectionString.Replace("\"" ,"\"\"") + "\"\r\n\r\n");
      sh.Append("   On Error Resume Next\r\n\r\n");
      sh.Append("   Dim objCn\r\n");
      sh.Append("   Dim objBatchesCollection\r\n");
      sh.Append("   Dim strBatch\r\n");
      sh.Append("   Dim lngBatchNum\r\n\r\n");
      sh.Append("   Set objBatchesCollection = CreateObject(\"Scripting.Dictionary\")\r\n");
      sh.Append("   Set objCn = CreateObject(\"ADODB.Connection\")\r\n");
      sh.Append("   objCn.ConnectionString =CONNECTION_STRING\r\n");
      sh.Append("   objCn.Open\r\n\r\n");
      sh.Append("   Call FillBatchesCollection(objBatchesCollection)\r\n\r\n");
      if(blnAddTranHandler)
        sh.Append("   objCn.Execute \"BEGIN TRAN\"\r\n");
      sh.Append("   For Each lngBatchNum in objBatchesCollection.Keys\r\n");
      sh.Append("      strBatch=objBatchesCollection.Item(lngBatchNum)\r\n");
      sh.Append("      On Error Resume Next\r\n");
      sh.Append("      objCn.Execute strBatch\r\n");
      sh.Append("      If Err<>0 Then\r\n");
      sh.Append("         MsgBox \"Error in batch num=\" & lngBatchNum & \":\" & vbCrLf & Err.Description\r\n");
      // Turns NOEXEC off again, since the error-handling block may have set it, and rolls back
      // only if a transaction is open.
      sh.Append("         objCn.Execute \"SET NOEXEC OFF IF @@TRANCOUNT>0 ROLLBACK\"\r\n");
      sh.Append("         Exit Sub\r\n");
      sh.Append("      End If\r\n");
      sh.Append("      On Error Goto 0\r\n");
      sh.Append("   Next\r\n\r\n");
      if(blnAddTranHandler)
        sh.Append("   objCn.Execute \"COMMIT\"\r\n");

      sh.Append("   MsgBox \"Script completed successfully\"\r\n");
      sh.Append("End Sub 'StartScript\r\n\r\n");
      sh.Append("Private Sub FillBatchesCollection(ByRef objBatchesCollection)\r\n\r\n");
      sh.Append("   Dim sql\r\n\r\n");
      sh.Append("   Const ERR_HANDLING_BLOCK=\"IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END\"\r\n\r\n");
      return sh.ToString();
    }
  }
}
