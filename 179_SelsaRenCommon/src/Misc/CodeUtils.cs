/*
 * Turns T-SQL scripts into VBScript that a scripting host runs through an ADO connection. Each
 * VBScriptFromTSQL splits the script into batches and passes each to RawVBScriptFromTSQLBatch. It
 * puts VBScriptHeader before them and VBScriptFooter after. The order matters: the header opens
 * the FillBatchesCollection sub that the batch lines fill, and the footer closes it. The generated
 * script adds every batch to a Scripting.Dictionary under its number, then executes them in a loop
 * and stops at the first error. The static batch counter and transaction flag are shared by all
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace SelsaRen.Common.Misc
{
	public class CodeUtils
	{
		/// <summary>
		/// Decides whether the generated script wraps the batches in BEGIN TRAN and COMMIT; the
		/// file overload always passes false instead.
		/// </summary>
		private static bool bolTranMayBeHandled = false;
		/// <summary>
		/// Only the file overload resets this, so the stream and string overloads continue
		/// numbering from where the previous call stopped.
		/// </summary>
		private static int lngBatchNum = 0;
		private static string provider = "sqloledb";
		/// <summary>
		/// Written as "Provider=..." in front of every connection string the header emits.
		/// </summary>
		public static string Provider { get { return provider; } set { provider = value; } }
		/// <summary>
		/// Function converts T-SQL script to VBScript so scripting host can run it
		/// </summary>
		/// <param name="stream">T-SQL Text stream</param>
		/// <param name="connection">String identifies the connection</param>
		/// <returns>VBScript</returns>
		public static string VBScriptFromTSQL(Stream stream, string connection)
		{
			string batch = null;
			System.Text.StringBuilder vbscript = new System.Text.StringBuilder();
			System.Text.StringBuilder tsql = new System.Text.StringBuilder();

			using (StreamReader sr = new StreamReader(stream))
			{
				vbscript.Append(Environment.NewLine);
				while ((batch = sr.ReadLine()) != null)
				{
					if (!string.IsNullOrEmpty(batch))
					{
						// A line containing COMMIT after its first character turns transaction
						// wrapping on; this method never turns it off.
						if (batch.IndexOf("COMMIT") > 0) bolTranMayBeHandled = true;
						// A line that is GO after trimming, in any case, ends a batch and is not
						// copied; empty lines are dropped. With the counter at 0, lines "SELECT
						// 1", "go", "SELECT 2" give batches 1 and 2.
						if (batch.Trim().ToUpper() == "GO")
						{
							if (tsql.Length > 0)
							{
								lngBatchNum++;
								vbscript.Append(RawVBScriptFromTSQLBatch(tsql.ToString(), lngBatchNum));
							}
							tsql.Length = 0;
						}
						else
						{
							tsql.Append(batch);
							tsql.Append(Environment.NewLine);
						}
					}
				}
				// Keeps the last batch when the script does not end with GO.
				if (tsql.Length > 0)
				{
					lngBatchNum++;
					vbscript.Append(RawVBScriptFromTSQLBatch(tsql.ToString(), lngBatchNum));
				}
				// The header is inserted only now because the transaction flag is known only after
				// all lines are read.
				vbscript.Insert(0, VBScriptHeader(connection, bolTranMayBeHandled));
				vbscript.Append(VBScriptFooter());
			}
			return vbscript.ToString();
		}
		/// <summary>
		/// Converts TSQL file to VBScript in another file
		/// </summary>
		/// <param name="inputFile">T-SQL Input file</param>
		/// <param name="outputFile">Output file where VBScript should go</param>
		/// <param name="dbInfo">IDatabaseInfo</param>
		/// <param name="encoding">Input file encoding</param>
		public static void VBScriptFromTSQL(string inputFile, string outputFile, Db.IDatabaseInfo dbInfo, System.Text.Encoding encoding)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Inner double quotes are doubled inside the quoted values, so a server a"b is written
			// as "a""b".
			sb.AppendFormat(
				"Data Source=\"{0}\";Initial Catalog=\"{1}\";Connect Timeout={2};Pooling={3};",
				QuoteValue(dbInfo.ServerName),
				QuoteValue(dbInfo.DatabaseName),
				dbInfo.Timeout,
				dbInfo.Pooling ? "true" : "false");

			if (dbInfo.TrustedConnection)
			{
				sb.Append("Integrated Security=SSPI;");
			}
			else
			{
				sb.AppendFormat("User ID=\"{0}\";Password=\"{1}\";", QuoteValue(dbInfo.Login),
								QuoteValue(dbInfo.Password));
			}
			VBScriptFromTSQL(inputFile, outputFile, sb.ToString(), encoding);
		}
		/// <summary>
		/// Converts TSQL file to VBScript in another file
		/// </summary>
		/// <param name="inputFile">T-SQL Input file</param>
		/// <param name="outputFile">Output file where VBScript should go</param>
		/// <param name="connection">The connection to the database</param>
		/// <param name="encoding">Input file encoding</param>
		public static void VBScriptFromTSQL(string inputFile, string outputFile, string connection, System.Text.Encoding encoding)
		{
			// The counter increments after each batch, so the first batch is added under key 0.
			lngBatchNum = 0;
			string RETURN_NEXT_LINE = System.Environment.NewLine;
			using (FileStream fs = new FileStream(outputFile, FileMode.Create))
			{
				using (StreamWriter sw = new StreamWriter(fs, encoding))
				{
					using (StreamReader sr = new StreamReader(inputFile, encoding))
					{
						sw.Write(VBScriptHeader(connection, false));
						sw.Write(RETURN_NEXT_LINE);
						foreach (Db.SqlStatement sql in Db.Database.SplitScriptByGo(sr.ReadToEnd()))
						{
							// Empty statements are skipped and use no batch number.
							if (string.IsNullOrEmpty(sql.Statement))
								continue;

							sw.Write(RawVBScriptFromTSQLBatch(sql.Statement, lngBatchNum));
							lngBatchNum++;
						}
						sr.Close();
						sw.Write(VBScriptFooter());
						sw.Write(RETURN_NEXT_LINE);
						sw.Flush();
						sw.Close();
					}
				}
			}
		}
		/// <summary>
		/// Function converts T-SQL script to VBScript so scripting host can run it
		/// </summary>
		/// <param name="tsql">T-SQL statements</param>
		/// <param name="connection">The DB connection</param>
		/// <returns>VBScript</returns>
		public static string VBScriptFromTSQL(string tsql, string connection)
		{
			StringBuilder vbscript = new StringBuilder();
			// The flag is false only when BEGINTRAN (with spaces removed) and COMMIT are both
			// found at index 1 or later; otherwise the batches get wrapped. Empty input throws
			// ArgumentOutOfRangeException because the search starts past the end.
			bolTranMayBeHandled = tsql.Replace(" ", "").IndexOf("BEGINTRAN", 1) <= 0 || !(tsql.IndexOf("COMMIT", 1) > 0);
			vbscript.Append(VBScriptHeader(connection, bolTranMayBeHandled));

			// Only GO between two LF characters separates batches: it becomes character 7 and the
			// text is split on it. So "A\nGO\nB" gives "A" and "B", while a lowercase go or one
			// followed by CR stays in the text.
			string[] arrBatches = tsql.Replace("" + (char)10 + "GO" + (char)10, "" + (char)7).Split((char)7);
			foreach (string strBatch in arrBatches)
			{
				if (strBatch.Length > 0)
				{
					lngBatchNum++;
					vbscript.Append(RawVBScriptFromTSQLBatch(strBatch, lngBatchNum));
				}
			}
			vbscript.Append(VBScriptFooter());
			return vbscript.ToString();
		}
		#region private helper methods
		private static string QuoteValue(string value)
		{
			return value == null ? null : value.Replace("\"", "\"\"");
		}

		/// <summary>
		/// Emits VBScript that assigns the batch to sql and adds it to the dictionary under the
		/// given number. Quotes are doubled, and CR, NUL and tab are spliced in as vbCr, vbNullChar
		/// and vbTab, since a VBScript literal can't hold them.
		/// </summary>
		private static string RawVBScriptFromTSQLBatch(string strTSQLBatch, int lngBatchNum)
		{
			StringBuilder vbscript = new StringBuilder();
			// Batches over 255 characters are split on LF and rebuilt one row per line with
			// sql=sql & ..., each row followed by vbLf, so the last row also gains a line feed.
			if (strTSQLBatch.Length > 255)
			{
				bool bolFirst = true;
				string[] rows = strTSQLBatch.Split((char)10);
				foreach (string strTSQLBatch_row in rows)
				{
					string strTSQLBatch_row_2 = strTSQLBatch_row.Replace("\"", "\"\"");
					strTSQLBatch_row_2 = strTSQLBatch_row_2.Replace("" + (char)13, "\" & vbCr & \"");
					strTSQLBatch_row_2 = strTSQLBatch_row_2.Replace("" + (char)0, "\" & vbNullChar & \"");
					strTSQLBatch_row_2 = strTSQLBatch_row_2.Replace("" + (char)9, "\" & vbTab & \"");
					if (bolFirst)
					{
						bolFirst = false;
						vbscript.Append("   sql=\"");
						vbscript.Append(strTSQLBatch_row_2);
						if (rows.Length != 1)
						{
							vbscript.Append("\" & vbLf\n");
						}
						else
						{
							vbscript.Append("\" & vbLf\n");
						}
					}
					else
					{
						vbscript.Append("   sql=sql & \"");
						vbscript.Append(strTSQLBatch_row_2);
						vbscript.Append("\" & vbLf\n");
					}
				}
			}
			else
			{
				// Short batches become one literal with LF spliced in as vbLf too; a"b becomes
				// sql="a""b".
				string strTSQLBatch_2 = strTSQLBatch.Replace("\"", "\"\"");
				strTSQLBatch_2 = strTSQLBatch_2.Replace("" + (char)13, "\" & vbCr & \"");
				strTSQLBatch_2 = strTSQLBatch_2.Replace("" + (char)10, "\" & vbLf & \"");
				strTSQLBatch_2 = strTSQLBatch_2.Replace("" + (char)0, "\" & vbNullChar & \"");
				strTSQLBatch_2 = strTSQLBatch_2.Replace("" + (char)9, "\" & vbTab & \"");
				vbscript.Append("   sql=\"");
				vbscript.Append(strTSQLBatch_2);
				vbscript.Append("\"\n");
			}
			vbscript.Append("   objBatchesCollection.Add ");
			vbscript.Append(lngBatchNum);
			vbscript.Append(", sql\n\n");
			return vbscript.ToString();
		}

		private static string VBScriptHeader(string strConnString, bool bolTranMayBeHandled)
		{
			// Quotes are doubled again because the string becomes a VBScript constant.
			strConnString = string.Format("Provider={0};{1}", Provider, strConnString);
			StringBuilder vbscript = new StringBuilder();
			vbscript.Append("Option Explicit\n\n");
			vbscript.Append("Call StartScript\n\n");
			vbscript.Append("Private Sub StartScript\n\n");
			vbscript.Append("   Const CONNECTION_STRING=\"");
			vbscript.Append(strConnString.Replace("\"", "\"\""));
			vbscript.Append("\"\n\n");
			vbscript.Append("   On Error Resume Next\n\n");
			vbscript.Append("   Dim objCn\n");
			vbscript.Append("   Dim objBatchesCollection\n");
			vbscript.Append("   Dim strBatch\n");
			vbscript.Append("   Dim lngBatchNum\n\n");
			vbscript.Append("   Set objBatchesCollection = CreateObject(\"Scripting.Dictionary\")\n");
			vbscript.Append("   Set objCn = CreateObject(\"ADODB.Connection\")\n");
			vbscript.Append("   objCn.ConnectionString = CONNECTION_STRING\n");
			vbscript.Append("   objCn.Open\n\n");
			vbscript.Append("   Call FillBatchesCollection(objBatchesCollection)\n\n");
			// When the flag is false a blank line stands in for BEGIN TRAN, and likewise for
			// COMMIT below.
			if (bolTranMayBeHandled)
			{
				vbscript.Append("   objCn.Execute \"BEGIN TRAN\"\n");
			}
			else
			{
				vbscript.Append("                             \n");
			}
			vbscript.Append("   For Each lngBatchNum in objBatchesCollection.Keys\n");
			vbscript.Append("      strBatch=objBatchesCollection.Item(lngBatchNum)\n");
			vbscript.Append("      On Error Resume Next\n");
			vbscript.Append("      objCn.Execute strBatch\n");
			// A failing batch shows its number and error, rolls back any open transaction and
			// exits, so later batches and the success message never run.
			vbscript.Append("      If Err<>0 Then\n");
			vbscript.Append("         MsgBox \"Error in batch num=\" & lngBatchNum & \":\" & vbCrLf & Err.Description, 48, \"" + ProductInfo.Instance.ProductName + "\"\n");
			vbscript.Append("         objCn.Execute \"SET NOEXEC OFF IF @@TRANCOUNT>0 ROLLBACK\"\n");
			vbscript.Append("         Exit Sub\n");
			vbscript.Append("      End If\n");
			vbscript.Append("      On Error Goto 0\n");
			vbscript.Append("   Next\n\n");
			if (bolTranMayBeHandled)
			{
				vbscript.Append("   objCn.Execute \"COMMIT\"\n");
			}
			else
			{
				vbscript.Append("                         \n");
			}
			vbscript.Append("   MsgBox \"Script completed successfully\", 64, \"" + ProductInfo.Instance.ProductName + "\"\n");

			vbscript.Append("End Sub 'StartScript\n\n");


			// The header ends inside this sub; batch lines and VBScriptFooter must follow to close
			// it.
			vbscript.Append("Private Sub FillBatchesCollection(ByRef objBatchesCollection)\n\n");
			vbscript.Append("   Dim sql\n\n");
			vbscript.Append("   Const ERR_HANDLING_BLOCK=\"IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END\"\n\n");
			return vbscript.ToString();
		}

		private static string VBScriptFooter()
		{
			return "End Sub 'FillBatchesCollection\n\n";
		}
		#endregion

	}
}
