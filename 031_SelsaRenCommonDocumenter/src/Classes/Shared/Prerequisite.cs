using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using Console = SelsaRen.Common.Misc.Console;

namespace SelsaRen.Common.Documenter.Classes.Shared
{
	/// <summary>
	/// Helper class to hold over-ride prerequisite string and to check for system requirements
	/// </summary>
	public class Prerequisite
	{
		#region Fields

		/// <summary>
		/// Stores the ADO version
		/// </summary>
		public static string ADOVersion = "";
		
		internal const string LinkToRequirements = "http://www.selsaren.com/requirements.asp";

		/// <summary>
		/// Whether command line or
		/// GUI
		/// </summary>
		public static bool IsGUIMode = true;

		/// <summary>
		/// Error message that shows when 
		/// missing required component
		/// </summary>
		public static string Message = "";

		#endregion

		#region Static Methods

		/// <summary>
		/// Checks for preReqs for this product!
		/// </summary>
		/// <param name="checkADO">Whether to check if ADO is installed</param>
		/// <param name="checkWHS">Whether to check if Windows Script is installed</param>
		public static bool CheckPreReqs(bool checkADO, bool checkWHS)
		{
			// Numbers each missing item in the message, so the first gets 1, the second 2.
			int count = 0;
			bool successful = true;
			StringBuilder sb = new StringBuilder();

			#region Check for product/tool specific prerequisites

			// Only the script runtime is checked; the checkADO flag is accepted but not used here.
			if (checkWHS && MissingMSScriptRuntime())
			{
				count++;
				sb.Append("MISSING PRE-REQUISITE ");
				sb.Append(count);
				sb.Append(": Attempting to use Microsoft Script Runtime (scrrun.dll) Component.  Microsoft Windows Script is a required prerequisite of this product\n");
				sb.Append("To download this software see http://msdn.microsoft.com/library/default.asp?url=/downloads/list/webdev.asp \n\n");

				successful = false;
			}

			#endregion

        	// The summary is put in front of the item list afterward because the count is only
        	// known once every check has run.
        	if (false == successful)
			{
				// First the total
				sb.Insert(0, " missing on this computer\n\n");
				sb.Insert(0, Application.ProductName);
				sb.Insert(0, " pre-requisite(s) for ");
				sb.Insert(0, count);
				sb.Insert(0, "There are ");

        		// More info:
        		sb.AppendFormat("More information on SelsaRen software Pre-requisites can be found on the Download section of selsaren.com see {0}.", LinkToRequirements);

				// Message is only set on failure; after a successful check it keeps whatever an
				// earlier call left in it.
				Message = sb.ToString();
			}

			return successful;
		}

		/// <summary>
		/// Checks the prerequisits for program execution..Checks both software and hardware prerequisits
		/// </summary>
		/// <param name="checkADO">Whether to check if ADO component is missing</param>
		/// <param name="checkWHS">Whether to check if WHS component is missing</param>
		/// <returns>Whether the product can run on the system or not</returns>
		public static bool CheckPreReqsMessage(bool checkADO, bool checkWHS)
		{
			bool prerequisites = CheckPreReqs(checkADO, checkWHS);

			if (false == prerequisites)
			{
			    // In GUI mode the warning goes to a dialog; otherwise it is written to the console
			    // so command-line runs do not block.
			    if (IsGUIMode)
			    {
			        MetroMessage.Warning(null, Message, MessageBoxButtons.OK);
			        return prerequisites;
			    }

			    System.Console.WriteLine(Message);
			}
			return prerequisites;
		}

		/// <summary>
		/// Check for folder write permission
		/// </summary>
		/// <param name="path">Folder path to test for write permission</param>
		public static bool IsFolderWriteable(string path)
		{
			try
			{
				// Writes a real file because a successful create and delete is the direct proof of
				// write access. Any existing file with this name is overwritten and then deleted.
				string fileName = path + "\\test_file.tmp";

				using (System.IO.FileStream fs = System.IO.File.Create(fileName, 1024))
				{
					byte[] info = (new System.Text.UTF8Encoding(true)).GetBytes("Test");
					fs.Write(info, 0, info.Length);
				}

				System.IO.File.Delete(fileName);
				return true;
			}
			catch
			{
				// Any failure, including a bad path, missing folder or denied access, counts as
				// not writable.
				return false;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Uses Microsoft Script Runtime (scrrun.dll).
		/// Prerequisite: Microsoft Windows Script
		/// </summary>
		/// <returns>Whether the script runtime is missing</returns>
		private static bool MissingMSScriptRuntime()
		{
			// A null type means the ProgID is not registered, which counts as missing.
			Type FileSystemObjectType = Type.GetTypeFromProgID("Scripting.FileSystemObject");

			if (null != FileSystemObjectType)
			{
				try 
				{
					object MyFileSystemObj = Activator.CreateInstance(FileSystemObjectType);

					// Calling a method proves the COM object works, not just that it is
					// registered.
					FileSystemObjectType.InvokeMember
						(
							"GetTempName", 
							BindingFlags.InvokeMethod, 
							null,
							MyFileSystemObj, 
							null
						);

					return false;
				}
				catch
				{
				}
			}

			return true;
		}

		#endregion
	}
}
