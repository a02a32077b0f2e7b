/*
 * Runs SQL script text through DataLayer and collects a readable log of the run. Script text is
 * split into batches at lines holding only GO. Batches run in order, and execution stops at the
 * first one that reports an error. Messages, errors and any result rows, padded to fixed-width
 * columns, go into one static results list. Each Process method clears that list at its start and
 * then returns it, so a later call reuses the same list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using SelsaRen.Trigger.Core.Properties;
using System.Text;

namespace SelsaRen.Trigger.Core
{
	public class Scripts
    {
		internal class BatchObject
		{
			int lineNumber;
			string scriptText;
			public BatchObject(string text, int line)
			{
				scriptText = text;
				lineNumber = line;
			}

			public int LineNumber
			{
				get { return lineNumber; }
			}

			public string ScriptText
			{
				get { return scriptText; }
			}
		}
		private const int ResultColumnWidth = 30;
		/// <summary>
		/// Shared by all calls and returned itself, so a caller holding it sees it cleared by the
		/// next run.
		/// </summary>
		private static List<string> results = new List<string>();


		public static string Compile(string ScriptText)
        {
			return DataLayer.BatchExecute(ScriptText, true);
		}

		/// <summary>
		/// factError is true when the script is empty or any batch failed; with ErrorHandling on,
		/// the log also states that all actions were canceled.
		/// </summary>
		public static ICollection<string> ProcessScript(string ScriptText, string ScriptName, bool ErrorHandling, out bool factError, bool IsRepository)
		{
			results.Clear();
			results.Add(string.Format(strings.RunningScript, ScriptName));

            factError = false;
			if (ScriptText.HasLength())
			{
				factError = Execute(ScriptText, IsRepository);
			}
			else
			{
				results.Add(string.Format(strings.ScriptIsMissing, ScriptName));
				factError = true;
			}
			if (factError)
			{
				results.Add(strings.ScriptOperationWithErrors);
				if (ErrorHandling)
				{
					results.Add(strings.AllActionsCanceled);
				}
			}
			else
			{
				results.Add(strings.ScriptOperationCompleted);
			}

			return results;
		}

		public static ICollection<string> ProcessScriptFile(string ScriptFileLocation, string ScriptName, bool ErrorHandling, out bool factError, bool IsRepository)
		{
			factError = false;

			if (File.Exists(ScriptFileLocation))
			{
				StreamReader reader = File.OpenText(ScriptFileLocation);
				return ProcessScript(reader.ReadToEnd(), ScriptName, ErrorHandling, out factError, IsRepository);
			}

			// Null, not an empty log, marks a missing file; factError stays false.
			return null;
		}

        public static ICollection<string> ProcessScriptScalar(string ScriptText, string ScriptName, bool ErrorHandling, out bool factError, out int result)
        {
			result = 0;
			results.Clear();
			results.Add(string.Format(strings.RunningScript, ScriptName));

            factError = false;
            if (ScriptText.HasLength())
            {
                factError = ExecuteScalar(ScriptText, out result);
            }
            else
            {
                results.Add(string.Format(strings.ScriptIsMissing, ScriptName));
                factError = true;
            }
            if (factError)
            {
                results.Add(strings.ScriptOperationWithErrors);
                if (ErrorHandling)
                {
                    results.Add(strings.AllActionsCanceled);
                }
            }
			else if(result != 0)
			{
				// A nonzero scalar is logged as an error outcome, although factError stays false.
				results.Add(strings.ScriptOperationWithErrors);
			}
			else
			{
				results.Add(strings.ScriptOperationCompleted);
			}

			return results;
		}

		private static void AddHeaderResults(SqlDataReader objDataReader)
		{
			int intCounter;
			StringBuilder strGroup = new StringBuilder();
			StringBuilder strHeader = new StringBuilder();

			for (intCounter = 0; intCounter < objDataReader.FieldCount; intCounter++)
			{
				strHeader.Append(SetStringToResultColumnWidth(objDataReader.GetName(intCounter)));
				strHeader.Append(" ");
			}

			if (strHeader.Length > 0)
				strHeader.Remove(strHeader.Length - 1, 1);
			if (strHeader.Length > 0)
				results.Add(strHeader.ToString());

			// The underline matches the header length and is built from dash runs of at most 256,
			// so a 300-character header gets 256 plus 44 dashes.
			intCounter = strHeader.Length;
			while (intCounter > 0)
			{
				if (intCounter > 255)
				{
					strGroup.Append("-".PadRight(256, Convert.ToChar("-")));
					intCounter -= 256;
				}
				else
				{
					strGroup.Append("-".PadRight(intCounter, Convert.ToChar("-")));
					intCounter = 0;
				}
			}

			if (strGroup.Length > 0)
				results.Add(strGroup.ToString());
		}

		private static void AddRecordsetDataAndFooterToResults(SqlDataReader objDataReader)
		{
			object[] objArray = new object[objDataReader.FieldCount];

			// Each field of the current row becomes its own log entry, padded or trimmed to the
			// column width, and a row(s) affected line follows every row.
			objDataReader.GetValues(objArray);
			foreach (object objValue in objArray)
			{
				results.Add(SetStringToResultColumnWidth(objValue.ToString()) + " ");
			}
			results.Add("(" + objDataReader.RecordsAffected + " row(s) affected)");
		}

		private static bool Execute(string ScriptText, bool IsRepository)
		{
			bool factError;
			ExecuteBatches(ScriptText, out factError, IsRepository);
			return factError;
		}

		private static void ExecuteBatches(string ScriptText, out bool factError, bool IsRepository)
		{
			factError = false;

			if (!ScriptText.HasLength())
				return;

			Scripts.BatchObject objBatch;
			int intLines = 0;
			StringBuilder strText = new StringBuilder();

			// When the newline is two characters, each line break yields an extra empty piece;
			// those pieces and other blank lines are dropped by the length check below.
			foreach (string strLine in ScriptText.Split(Environment.NewLine.ToCharArray()))
			{
				// Only a line that is GO alone, ignoring case and surrounding spaces, ends a
				// batch; a GO with nothing collected before it is skipped.
				if(strLine.Trim().ToUpper() != "GO")
                {
					if (strLine.Trim().Length > 0)
						strText.Append(strLine + Environment.NewLine);
				}
				else if (strText.Length > 0)
				{
					objBatch = new Scripts.BatchObject(strText.ToString(), intLines);

					if (IsRepository)
					{
						// In repository mode, a batch containing any of the three DDL script
						// markers runs with the repository flag off.
						if (objBatch.ScriptText.Contains(strings.DDLScript1) ||
							objBatch.ScriptText.Contains(strings.DDLScript2) ||
							objBatch.ScriptText.Contains(strings.DDLScript3))
						{
							ExecuteOneBatch(objBatch, out factError, false);
						}
						else
							ExecuteOneBatch(objBatch, out factError, IsRepository);
					}
					else
						ExecuteOneBatch(objBatch, out factError, IsRepository);

					strText.Length = 0;
					if (factError)
						return;
				}
				// Counts every split piece, including empty ones; this count is passed as the
				// batch's line number.
				intLines++;
			}

			// Text after the last GO still runs as a final batch.
			if (strText.Length > 0)
			{
				objBatch = new Scripts.BatchObject(strText.ToString(), intLines);

				if (IsRepository)
				{
					if (objBatch.ScriptText.Contains(strings.DDLScript1) ||
						objBatch.ScriptText.Contains(strings.DDLScript2) ||
						objBatch.ScriptText.Contains(strings.DDLScript3))
					{
						ExecuteOneBatch(objBatch, out factError, false);
					}
					else
						ExecuteOneBatch(objBatch, out factError, IsRepository);
				}
				else
					ExecuteOneBatch(objBatch, out factError, IsRepository);

				if (factError)
					return;
			}
		}

		private static void ExecuteOneBatch(Scripts.BatchObject objBatch, out bool factError, bool isRepository)
		{
			// Errors are cleared first so FactError and the copied messages reflect only this
			// batch.
			DataLayer.ClearErrors();
			SqlDataReader objDataReader = DataLayer.ExecuteQueryWithErrors(
				objBatch.ScriptText, objBatch.LineNumber, isRepository);

			DataLayer.AddErrors(results);
			factError = DataLayer.FactError;

			if (objDataReader != null)
			{
				AddHeaderResults(objDataReader);

				while (objDataReader.Read())
					AddRecordsetDataAndFooterToResults(objDataReader);

				objDataReader.Close();
			}
		}

		private static bool ExecuteScalar(string ScriptText, out int result)
        {
			DataLayer.ClearErrors();
			result = DataLayer.ExecuteScalarWithErrors(ScriptText, 1, false);

			DataLayer.AddErrors(results);
			return DataLayer.FactError;
		}

		/// <summary>
		/// Pads to 30 characters or truncates to the first 30, so every column lines up.
		/// </summary>
		private static string SetStringToResultColumnWidth(string strString)
		{
			string strReturn;
			int intStringLenth = strString.Length;

			if (intStringLenth < ResultColumnWidth)

				strReturn = strString.PadRight(ResultColumnWidth, Convert.ToChar(" "));
			else
				strReturn = strString.Substring(0 ,ResultColumnWidth);

			return strReturn;
		}
	}
}
