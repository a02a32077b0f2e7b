/*
 * Builds an exception report from the serialized current options and, when obtainable, the server
 * collation of the current node's connection, prefixes the SSMS version, logs the exception and
 * passes everything to ErrorHandlingSupport.DisplayException.
 */
using System;

using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.Common;
using System.Data.SqlClient;
using System.Windows.Forms;

using SelsaRen.Refactor.Ssms.SsmsLibrary;

using SelsaRen.Common.Db;
using SelsaRen.Common.UI;

namespace SelsaRen.Refactor.Ssms
{
	public static class Utils
	{
		public static void DisplayExceptionReporter(Exception ex)
		{
			string options = SelsaRen.Common.Formatting.Helpers.ProfileHelper.Serialize(RefactorManager.Instance.CurrentOptions);
			string enviromentInfo = string.Empty;
			// Collation lookup is best effort: any failure here is logged and leaves the
			// environment text empty so the report is still shown.
			try
			{
				enviromentInfo = SsmsManager.CurrentNodeInfo.Connection.ConnectionString;
				
				if(string.IsNullOrEmpty(enviromentInfo) == false)
					enviromentInfo = SqlCommon.GetCollationInfo(new SqlConnection(enviromentInfo));
			}
			catch(Exception ex1)
			{
				LogHelper.LogException("Error obtaining server collation information for exception reporter; ", ex1);
				enviromentInfo = string.Empty;
			}
            // With no collation text only the version line is sent; otherwise a blank line
            // separates the two.
            enviromentInfo = "Microsoft SQL Server Management Studio " + Application.ProductVersion + (string.IsNullOrEmpty(enviromentInfo) ? string.Empty : Environment.NewLine + Environment.NewLine + enviromentInfo);
			LogHelper.LogException("Reported Exception;", ex);
			ErrorHandlingSupport.DisplayException(ex, false, options, Properties.HelpLinks.FORUM_LINK, enviromentInfo);
		}
	}
}
