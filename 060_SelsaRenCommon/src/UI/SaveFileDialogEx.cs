using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.UI
{
	/// <summary>
	/// Save As dialog shown through WinDialog
	/// </summary>
	public class SaveFileDialogEx
	{
		#region Private fields

		private const uint CDN_FIRST = uint.MaxValue - 600;
		private const uint CDN_HELP = uint.MaxValue - 604;
		private const int OFN_ALLOWMULTISELECT = 0x00000200;
		private const int OFN_CREATEPROMPT = 0x00002000;
		private const int OFN_DONTADDTORECENT = 0x02000000;
		private const int OFN_ENABLEHOOK = 0x00000020;
		private const int OFN_ENABLEINCLUDENOTIFY = 0x00400000;
		private const int OFN_ENABLESIZING = 0x00800000;
		private const int OFN_ENABLETEMPLATE = 0x00000040;
		private const int OFN_ENABLETEMPLATEHANDLE = 0x00000080;
		private const int OFN_EX_NOPLACESBAR = 0x00000001;
		private const int OFN_EXPLORER = 0x00080000;
		private const int OFN_EXTENSIONDIFFERENT = 0x00000400;
		private const int OFN_FILEMUSTEXIST = 0x00001000;
		private const int OFN_FORCESHOWHIDDEN = 0x10000000;
		private const int OFN_HIDEREADONLY = 0x00000004;
		private const int OFN_LONGNAMES = 0x00200000;
		private const int OFN_NOCHANGEDIR = 0x00000008;
		private const int OFN_NODEREFERENCELINKS = 0x00100000;
		private const int OFN_NOLONGNAMES = 0x00040000;
		private const int OFN_NONETWORKBUTTON = 0x00020000;
		private const int OFN_NOREADONLYRETURN = 0x00008000;
		private const int OFN_NOTESTFILECREATE = 0x00010000;
		private const int OFN_NOVALIDATE = 0x00000100;
		private const int OFN_OVERWRITEPROMPT = 0x00000002;
		private const int OFN_PATHMUSTEXIST = 0x00000800;
		private const int OFN_READONLY = 0x00000001;
		private const int OFN_SHAREAWARE = 0x00004000;
		private const int OFN_SHOWHELP = 0x00000010;
		private const int WM_INITDIALOG = 0x0110;
		private const int WM_NOTIFY = 0x004E;
		/// <summary>
		/// Static, so a change applies to every instance; nothing in this class reads it besides
		/// the property.
		/// </summary>
		private static Encoding encoding = Encoding.Unicode;
		private static SaveFileDialogEx CurrentDialogEx;

		private string defExt = string.Empty;
		private string fileName = string.Empty;
		private string filter = string.Empty;
		private int filterIndex;

		private WinDialog.OFN ofn;

		#endregion

		#region Public properties
		/// <summary>
		/// Get or set the encoding.
		/// </summary>
		/// <example>SaveFileDialogEx.Encoding = Encoding.Unicode;</example>
		public static Encoding Encoding
		{
			get
			{
				return encoding;
			}
			set
			{
				encoding = value;
			}
		}

		/// <summary>
		/// Gets or sets the default file extension.
		/// </summary>
		/// <example>SaveFileDialogEx.DefExt = strDefExt;</example>
		public string DefExt
		{
			get
			{
				return defExt;
			}
			set
			{
				defExt = value;
			}
		}

		/// <summary>
		/// Gets or sets a string containing the file name selected in the file dialog box.
		/// <example>SaveFileDialogEx.FileName = strFileName;</example>
		/// </summary>
		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}

		/// <summary>
		/// Gets or sets a string containing the file filters that are supported.
		/// <section>
		/// <para>The default value is an empty string ("", or String.Empty)</para>
		/// </section>
		/// <example>SaveFileDialogEx.Filter = strFilter;</example>
		/// </summary>
		public string Filter
		{
			get
			{
				return filter;
			}
			set
			{
				filter = value;
			}
		}
		
		/// <summary>
		/// Gets or set the index of the filter currently selected in the file dialog box.
		/// <example>FilterIndex = intFilterIndex;</example>
		/// </summary>
		public int FilterIndex
		{
			get
			{
				return filterIndex;
			}
			set
			{
				filterIndex = value;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Use WinDialog for SaveFileDialog
		/// </summary>
		/// <example>
		/// <seealso cref="DefExt">DefExt</seealso>
		/// <seealso cref="Filter">Filter</seealso>
		/// <seealso cref="FilterIndex">FilterIndex</seealso>
		/// <seealso cref="FileName">FileName</seealso>
		/// <seealso cref="Encoding">Encoding</seealso>
		/// <code>
		/// SaveFileDialogEx WinDlgFileName = new SaveFileDialogEx();
		/// WinDlgFileName.DefExt = ".sql";
		/// WinDlgFileName.Filter = "(SQL (*.sql) ;Text (*.txt) ;All Files (*.*))|*.sql|*.txt|*.*";
		/// WinDlgFileName.FilterIndex = 1;
		/// WinDlgFileName.FileName = txtContent.Text;
		/// SaveFileDialogEx.Encoding = Encoding.ASCII;
		/// if (WinDlgFileName.ShowDialog(this) == DialogResult.OK)
		///		SaveFileDialogEx.Encoding = Encoding.Unicode;
		/// </code>
		/// </example>
		/// <param name="owner">The form that owns this dialog.</param>
		/// <returns>DialogResult</returns>
		public DialogResult ShowDialog(Form owner)
		{
			ofn = new WinDialog.OFN();
			ofn.lStructSize = Marshal.SizeOf(typeof(WinDialog.OFN));
			ofn.hwndOwner = owner.Handle;
			ofn.lpstrFilter = filter;
			ofn.lpstrDefExt = defExt;
			// The delegate lives only in ofn, an instance field, which keeps it from collection
			// while the native dialog can still call it.
			ofn.lpfnHook = new WinDialog.OFNHookProcOldStyle(OfnHook);
			// OFN_NOCHANGEDIR leaves the process working directory as it was after the dialog
			// closes.
			ofn.Flags =	OFN_EXPLORER | OFN_ENABLEHOOK | OFN_ENABLESIZING | OFN_OVERWRITEPROMPT | OFN_CREATEPROMPT | OFN_EXTENSIONDIFFERENT | OFN_SHOWHELP | OFN_NOCHANGEDIR;
			
			// A null name is treated as empty so the padding below can still be computed.
			string initialDir = (fileName==null)? string.Empty : fileName;
			ofn.nMaxFileTitle = 260;
			ofn.nMaxFile = 8192;
			// The buffer always spans 8192 chars to match nMaxFile: the name, then NULs, plus the
			// marshaller's terminator; a name of 8192 or more chars makes the count negative and
			// throws.
			ofn.lpstrFile = initialDir + new string('\0',8192-initialDir.Length-1);
			// The hook is static and reaches the instance only through this field, so it must be
			// set before GetSaveFileName; a second dialog open at once would overwrite it.
			CurrentDialogEx = this;
			if (WinDialog.GetSaveFileName(ref ofn))
			{
				// On success this holds the chosen full path and replaces the name given before
				// the call.
				this.fileName = ofn.lpstrFile;
				return DialogResult.OK;
			}
			else
				return DialogResult.Cancel;
		}
		#endregion

		#region Private methods
		private static uint OfnHook(IntPtr hdlg, uint uiMsg, int wParam, int lParam)
		{
			// These numbers come from the hook's notification traffic; with wParam 1136 the lParam
			// is stored as the filter index and control 1148 is relabelled.
			if (uiMsg == 49313)
				if (wParam == 1136)
				{
					SaveFileDialogEx.CurrentDialogEx.filterIndex = lParam;
					StringBuilder sb = new StringBuilder(255);
					WinDialog.GetDlgItemText(WinDialog.GetParent(hdlg), 1148, sb, 255);
					WinDialog.SetDlgItemText(WinDialog.GetParent(hdlg), 1148, "TEST");
				}

			// With OFN_EXPLORER and a hook, hdlg is a child of the dialog, so its controls are
			// reached through GetParent; control 1038 is the help button shown by OFN_SHOWHELP.
			if (uiMsg == WM_INITDIALOG) 
				WinDialog.SetDlgItemText(WinDialog.GetParent(hdlg), 1038, "Encoding");

			// Zero lets the dialog carry on with its default handling for every message.
			return 0;
		}
		#endregion
	}
}
