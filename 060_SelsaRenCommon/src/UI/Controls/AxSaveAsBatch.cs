/*
 * Builds a command script that runs an application with its arguments and a set of option
 * switches, shows it in a syntax-highlighted editor, and lets the user copy it or save it as a
 * .bat or .ps1 file. LoadOptions stores the command path and arguments, then UpdateBatchText
 * regenerates the editor text through GetBatchContent or GetPsContent, chosen by EditorType. Those
 * builders read the Echo, Verbose, Force, Output and ErrorCode properties, which look at checkbox
 * state on each call. Every checkbox, the script-type radio pair and output path edits trigger a
 * regeneration. Save writes whatever the editor holds at that moment.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Classes.SyntaxHighlight;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UI.Controls
{
	public class AxSaveAsBatch : XtraUserControl
	{
		/// <summary>
		/// {0} takes the product name; %errorlevel% is left for cmd to expand when the script runs.
		/// </summary>
		private const string BATCH_ERR_CODE_LINE = "@echo {0} return code: %errorlevel%";

		private const string BATCH_FILTER = "Batch script | *.bat";

		private const string PS_ERR_CODE_LINE = "Write-Host {0} return code: $lastexitcode";

		private const string PS_FILTER = "PowerShell script | *.ps1";

		/// <summary>
		/// Appended to the output path when the path has no extension, so a folder becomes a file
		/// inside it.
		/// </summary>
		private static string s_defaultOutput = "Output.txt";

		/// <summary>
		/// Set by LoadOptions; quoted in the script so paths with spaces work.
		/// </summary>
		private string m_applicationArgs;

		private string m_applicationCom;

		private IContainer components;

		private InfoTipControl infoTipDisableEcho;

		private InfoTipControl infoTipErrorCode;

		private InfoTipControl infoTipForce;

		private InfoTipControl infoTipOutput;

		private InfoTipControl infoTipVerbose;

		private SimpleButton btnCopyToClipboard;

		private CheckEdit chkDisableEcho;

		private CheckEdit chkForce;

		private CheckEdit chkOutput;

		private CheckEdit chkReturnErrorCodes;

		private CheckEdit chkVerbose;

		private BatchEditor edtBatchEditor;

		private ButtonEdit edtOutputPath;

		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;

		private DevExpress.XtraLayout.LayoutControlGroup lcgMain;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;

		private DevExpress.XtraLayout.LayoutControlItem lcDisableEcho;

		private DevExpress.XtraLayout.LayoutControlItem lcDisableEchoTip;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;

		private GroupTitle lblBatchScript;

		private DevExpress.XtraLayout.LayoutControl lcMain;

		private CheckEdit chkPs;

		private CheckEdit chkBatch;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

		private DevExpress.XtraLayout.LayoutControlGroup lcgRedirectOutput;

		/// <summary>
		/// Write-only; each assignment rebuilds the script text at once.
		/// </summary>
		public string ApplicationArguments
		{
			set
			{
				m_applicationArgs = value;
				UpdateBatchText();
			}
		}

		/// <summary>
		/// In the designer the child editor is not usable, so an empty string is returned instead.
		/// </summary>
		public string BatchText
		{
			get
			{
				if (base.DesignMode)
				{
					return string.Empty;
				}
				return edtBatchEditor.Text;
			}
		}

		public string ConsoleOutputPath
		{
			get
			{
				if (base.DesignMode)
				{
					return string.Empty;
				}
				return edtOutputPath.Text;
			}
			private set
			{
				// Null or empty input, such as a cancelled dialog, leaves the current text
				// unchanged. "C:\Logs" has no extension and becomes "C:\Logs\Output.txt";
				// "C:\Logs\run.log" and "C:\Logs\output.txt" are kept as given. Writing the text
				// raises EditValueChanged, which regenerates the script if redirection is on.
				if (!string.IsNullOrEmpty(value))
				{
					if (!string.IsNullOrEmpty(value) && !Path.HasExtension(value) && !value.EndsWith(s_defaultOutput, StringComparison.OrdinalIgnoreCase))
					{
						edtOutputPath.Text = Path.Combine(value, s_defaultOutput);
					}
					else
					{
						edtOutputPath.Text = value;
					}
				}
			}
		}

		private string Echo
		{
			get
			{
				string prefix = string.Empty;
				// Batch gets "@" so cmd does not echo the echo line itself; PowerShell gets the
				// bare "echo on" or "echo off".
				if (EditorType == BatchEditorType.Batch)
				{
					prefix = "@";
				}
				if (!chkDisableEcho.Checked)
				{
					return prefix + "echo on";
				}
				return prefix + "echo off";
			}
		}

		public BatchEditorType EditorType { get; private set; }

		public string ErrorCode
		{
			get
			{
				if (chkReturnErrorCodes.Checked)
				{
					// With the PowerShell format this yields "Write-Host <product name> return
					// code: $lastexitcode"; unchecked yields an empty trailing line.
					string format = ((EditorType == BatchEditorType.PowerShell) ? PS_ERR_CODE_LINE : BATCH_ERR_CODE_LINE);
					return string.Format(CultureInfo.InvariantCulture, format, ProductInfo.Instance.ProductName);
				}
				return string.Empty;
			}
		}

		private string Force
		{
			get
			{
				if (!chkForce.Checked)
				{
					return string.Empty;
				}
				return " /force";
			}
		}

		private string Output
		{
			get
			{
				// With the box checked and the path C:\Logs\Output.txt this gives '
				// /out_to:"C:\Logs\Output.txt"'; the leading space separates it from the previous
				// switch.
				if (!chkOutput.Checked || string.IsNullOrEmpty(ConsoleOutputPath))
				{
					return string.Empty;
				}
				return string.Format(CultureInfo.InvariantCulture, " /out_to:\"{0}\"", ConsoleOutputPath);
			}
		}

		/// <summary>
		/// Overwritten with the chosen file name after a save so the next dialog proposes it.
		/// </summary>
		public string ScriptFilename { get; set; }

		/// <summary>
		/// Overwritten with the folder of the last saved file and used as the next dialog's start
		/// folder.
		/// </summary>
		public string ScriptOutputDirPath { get; set; }

		private string Verbose
		{
			get
			{
				if (!chkVerbose.Checked)
				{
					return string.Empty;
				}
				return " /verbose";
			}
		}

		/// <summary>
		/// InitializeComponent must run first because the following lines configure controls it
		/// creates and override its editor settings, such as AllowEnterNewLine and HandleScrollBar.
		/// </summary>
		public AxSaveAsBatch()
		{
			InitializeComponent();
			Theming.EnableTextEditContextMenuTheme(this);
			InitializeUI();
			LoadIcons();
			edtBatchEditor.BatchEditorViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
			edtBatchEditor.InitializeSyntaxHighlighter<BatchSyntaxHighlightService>();
			edtBatchEditor.HandleScrollBar = true;
			edtBatchEditor.AllowEnterNewLine = true;
			edtBatchEditor.BatchEditorFont = new Font("Consolas", 8f);
		}

		/// <summary>
		/// The fields are set before ConsoleOutputPath because setting the path may already
		/// regenerate the script. The final UpdateBatchText covers the case where redirection is
		/// off and no regeneration happened.
		/// </summary>
		public void LoadOptions(string applicationCom, string applicationArgs, string consoleOutputPath)
		{
			m_applicationCom = applicationCom;
			m_applicationArgs = applicationArgs;
			ConsoleOutputPath = consoleOutputPath;
			UpdateBatchText();
		}

		/// <summary>
		/// Returns true only when the user picked a path; the saved text includes any manual edits
		/// made in the editor.
		/// </summary>
		public bool Save()
		{
			return SaveBatchFile(BatchText, ScriptFilename);
		}

		private void btnCopyToClipboard_Click(object sender, EventArgs e)
		{
			try
			{
				// Clipboard failures, such as another process holding the clipboard, are swallowed
				// without notice.
				Clipboard.SetText(edtBatchEditor.Text);
			}
			catch
			{
			}
		}

		private void chk_Changed(object sender, EventArgs e)
		{
			// Both radio boxes share group 0, so one switch fires this twice. The state comes from
			// chkBatch alone, so the second call gives the same result.
			EditorType = ((!chkBatch.Checked) ? BatchEditorType.PowerShell : BatchEditorType.Batch);
			if (EditorType == BatchEditorType.Batch)
			{
				edtBatchEditor.InitializeSyntaxHighlighter<BatchSyntaxHighlightService>();
			}
			else
			{
				edtBatchEditor.InitializeSyntaxHighlighter<PowerShellSyntaxHighlightService>();
			}
			UpdateBatchText();
		}

		private void edtOutputPath_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			string filter = "Text Documents (*.txt)|*.txt";
			ConsoleOutputPath = DialogHelper.ShowSaveFileDialog(this, GuiStrings.SaveAs, filter, edtOutputPath.Text, string.Empty);
		}

		private void edtOutputPath_EditValueChanged(object sender, EventArgs e)
		{
			if (chkOutput.Checked)
			{
				UpdateBatchText();
			}
		}

		private void edtOutputPath_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Separators and colons are rejected along with the wildcard characters, so a full
			// path can only be entered through the browse button.
			if (e.KeyChar == '\\' || e.KeyChar == '/' || e.KeyChar == ':' || e.KeyChar == '*' || e.KeyChar == '?' || e.KeyChar == '"' || e.KeyChar == '<' || e.KeyChar == '>' || e.KeyChar == '|')
			{
				MetroMessage.Info(this, string.Format(GuiStrings.IllegalCharacters, "output file"));
				e.Handled = true;
			}
		}

		private string GetBatchContent()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine(Echo);
			stringBuilder.AppendLine();
			stringBuilder.Append("\"" + m_applicationCom + "\"");
			stringBuilder.AppendLine(" " + m_applicationArgs + Verbose + Force + Output);
			stringBuilder.AppendLine();
			stringBuilder.Append(ErrorCode);
			return stringBuilder.ToString();
		}

		private string GetPsContent()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine(Echo);
			stringBuilder.AppendLine();
			// Arguments sit in a single-quoted literal. The next line's double-quoted string
			// expands $args before Invoke-Expression runs the call-operator command.
			stringBuilder.AppendLine("$args = '" + m_applicationArgs + Verbose + Force + Output + "'");
			stringBuilder.AppendLine();
			stringBuilder.AppendLine("\"&'" + m_applicationCom + "' $args\" | Invoke-Expression");
			stringBuilder.AppendLine();
			stringBuilder.Append(ErrorCode);
			return stringBuilder.ToString();
		}

		private void InitializeUI()
		{
			infoTipForce.SetTooltip(GuiStrings.ForceInfoTipDescription, GuiStrings.ForceInfoTip);
			infoTipVerbose.SetTooltip(GuiStrings.VerboseInfoTipDescription, GuiStrings.VerboseInfoTip);
			infoTipOutput.SetTooltip(GuiStrings.OutputInfoTipDescription, GuiStrings.OutputInfoTip);
			infoTipDisableEcho.SetTooltip(GuiStrings.DisableEchoInfoTipDescription, GuiStrings.DisableEchoInfoTip);
			infoTipErrorCode.SetTooltip(GuiStrings.ReturnAppErrorCodeDescription, GuiStrings.ReturnAppErrorCode);
		}

		private void LoadIcons()
		{
			btnCopyToClipboard.Image = Icons.Copy.Small(BackColorType.Control);
			edtOutputPath.Properties.Buttons[0].Image = Icons.FolderOpen.Grid();
		}

		private void OptionsChanged(object sender, EventArgs e)
		{
			UpdateBatchText();
		}

		/// <summary>
		/// The extension and filter follow EditorType; an exception outside the write block, for
		/// example when creating the file, is logged and false is returned.
		/// </summary>
		private bool SaveBatchFile(string batchFileContent, string name)
		{
			try
			{
				string extension = ".bat";
				string filter = BATCH_FILTER;
				if (EditorType == BatchEditorType.PowerShell)
				{
					extension = ".ps1";
					filter = PS_FILTER;
				}
				string filePath = DialogHelper.ShowSaveFileDialog(this, GuiStrings.SaveToFile, filter, name + extension, ScriptOutputDirPath);
				if (!string.IsNullOrEmpty(filePath))
				{
					// Remembers location and name for the next save before writing.
					ScriptOutputDirPath = Path.GetDirectoryName(filePath);
					ScriptFilename = Path.GetFileName(filePath);
					using (StreamWriter streamWriter = new StreamWriter(filePath))
					{
						try
						{
							Logger.Info("Writing to script");
							streamWriter.Write(batchFileContent);
						}
						catch (Exception exception)
						{
							Logger.Exception(exception);
							MetroMessage.Warning(null, string.Format("Error writing script file: \n{0}", exception.Message));
						}
						finally
						{
							streamWriter.Flush();
							streamWriter.Close();
						}
					}
					MetroMessage.Info(this, GuiStrings.BatchScriptSaved + "\n" + filePath);
					return true;
				}
			}
			catch (Exception exception)
			{
				Logger.Exception(exception);
			}
			return false;
		}

		/// <summary>
		/// Replaces the whole editor text, so manual edits are lost whenever any option changes.
		/// </summary>
		private void UpdateBatchText()
		{
			string text = string.Empty;
			text = ((EditorType != BatchEditorType.Batch) ? GetPsContent() : GetBatchContent());
			edtBatchEditor.Text = text;
		}

		protected override void Dispose(bool disposing)
		{
			// components holds designer-created non-control components; the child controls are
			// disposed through the base class.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; it starts with Batch selected and Verbose, Force, Disable echo and
		/// Print return code checked. The handlers are attached after these initial values are set.
		/// </summary>
		private void InitializeComponent()
		{
			this.lcMain = new DevExpress.XtraLayout.LayoutControl();
			this.chkPs = new DevExpress.XtraEditors.CheckEdit();
			this.edtOutputPath = new DevExpress.XtraEditors.ButtonEdit();
			this.chkOutput = new DevExpress.XtraEditors.CheckEdit();
			this.btnCopyToClipboard = new DevExpress.XtraEditors.SimpleButton();
			this.chkReturnErrorCodes = new DevExpress.XtraEditors.CheckEdit();
			this.chkDisableEcho = new DevExpress.XtraEditors.CheckEdit();
			this.chkForce = new DevExpress.XtraEditors.CheckEdit();
			this.chkVerbose = new DevExpress.XtraEditors.CheckEdit();
			this.chkBatch = new DevExpress.XtraEditors.CheckEdit();
			this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcDisableEcho = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem15 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgRedirectOutput = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
			this.infoTipOutput = new SelsaRen.Common.UI.Controls.InfoTipControl();
			this.infoTipErrorCode = new SelsaRen.Common.UI.Controls.InfoTipControl();
			this.infoTipVerbose = new SelsaRen.Common.UI.Controls.InfoTipControl();
			this.infoTipDisableEcho = new SelsaRen.Common.UI.Controls.InfoTipControl();
			this.infoTipForce = new SelsaRen.Common.UI.Controls.InfoTipControl();
			this.edtBatchEditor = new SelsaRen.Common.UI.Controls.BatchEditor();
			this.lblBatchScript = new SelsaRen.Common.UI.Controls.GroupTitle();
			this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcDisableEchoTip = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
			this.lcMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkPs.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtOutputPath.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOutput.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkReturnErrorCodes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDisableEcho.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkForce.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkVerbose.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBatch.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcDisableEcho)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgRedirectOutput)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcDisableEchoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
			this.SuspendLayout();
			// 
			// lcMain
			// 
			this.lcMain.AllowCustomization = false;
			this.lcMain.Controls.Add(this.chkPs);
			this.lcMain.Controls.Add(this.infoTipOutput);
			this.lcMain.Controls.Add(this.edtOutputPath);
			this.lcMain.Controls.Add(this.chkOutput);
			this.lcMain.Controls.Add(this.btnCopyToClipboard);
			this.lcMain.Controls.Add(this.chkReturnErrorCodes);
			this.lcMain.Controls.Add(this.infoTipErrorCode);
			this.lcMain.Controls.Add(this.infoTipVerbose);
			this.lcMain.Controls.Add(this.infoTipDisableEcho);
			this.lcMain.Controls.Add(this.infoTipForce);
			this.lcMain.Controls.Add(this.chkDisableEcho);
			this.lcMain.Controls.Add(this.chkForce);
			this.lcMain.Controls.Add(this.chkVerbose);
			this.lcMain.Controls.Add(this.edtBatchEditor);
			this.lcMain.Controls.Add(this.lblBatchScript);
			this.lcMain.Controls.Add(this.chkBatch);
			this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lcMain.Location = new System.Drawing.Point(0, 0);
			this.lcMain.Margin = new System.Windows.Forms.Padding(2);
			this.lcMain.Name = "lcMain";
			this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1048, 1, 650, 400);
			this.lcMain.OptionsView.UseParentAutoScaleFactor = true;
			this.lcMain.Root = this.lcgMain;
			this.lcMain.Size = new System.Drawing.Size(596, 238);
			this.lcMain.TabIndex = 119;
			this.lcMain.Text = "layoutControl1";
			// 
			// chkPs
			// 
			this.chkPs.Location = new System.Drawing.Point(65, 34);
			this.chkPs.Name = "chkPs";
			this.chkPs.Properties.Caption = "PowerShell";
			this.chkPs.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chkPs.Properties.RadioGroupIndex = 0;
			this.chkPs.Size = new System.Drawing.Size(493, 19);
			this.chkPs.StyleController = this.lcMain;
			this.chkPs.TabIndex = 145;
			this.chkPs.TabStop = false;
			this.chkPs.CheckedChanged += new System.EventHandler(this.chk_Changed);
			// 
			// edtOutputPath
			// 
			this.edtOutputPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edtOutputPath.Location = new System.Drawing.Point(186, 214);
			this.edtOutputPath.Name = "edtOutputPath";
			this.edtOutputPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
			this.edtOutputPath.Size = new System.Drawing.Size(388, 20);
			this.edtOutputPath.StyleController = this.lcMain;
			this.edtOutputPath.TabIndex = 133;
			this.edtOutputPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtOutputPath_ButtonClick);
			this.edtOutputPath.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtOutputPath_KeyPress);
			this.edtOutputPath.EditValueChanged += new System.EventHandler(this.edtOutputPath_EditValueChanged);
			// 
			// chkOutput
			// 
			this.chkOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkOutput.Location = new System.Drawing.Point(12, 214);
			this.chkOutput.Margin = new System.Windows.Forms.Padding(12, 4, 4, 4);
			this.chkOutput.Name = "chkOutput";
			this.chkOutput.Properties.AutoWidth = true;
			this.chkOutput.Properties.Caption = "Redirect console output to file:";
			this.chkOutput.Size = new System.Drawing.Size(170, 19);
			this.chkOutput.StyleController = this.lcMain;
			this.chkOutput.TabIndex = 110;
			this.chkOutput.CheckedChanged += new System.EventHandler(this.OptionsChanged);
			// 
			// btnCopyToClipboard
			// 
			this.btnCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCopyToClipboard.AutoWidthInLayoutControl = true;
			this.btnCopyToClipboard.Location = new System.Drawing.Point(562, 34);
			this.btnCopyToClipboard.Name = "btnCopyToClipboard";
			this.btnCopyToClipboard.Size = new System.Drawing.Size(32, 22);
			this.btnCopyToClipboard.StyleController = this.lcMain;
			this.btnCopyToClipboard.TabIndex = 40;
			this.btnCopyToClipboard.Text = "Copy";
			this.btnCopyToClipboard.ToolTip = "Copy script to clipboard";
			this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
			// 
			// chkReturnErrorCodes
			// 
			this.chkReturnErrorCodes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkReturnErrorCodes.EditValue = true;
			this.chkReturnErrorCodes.Location = new System.Drawing.Point(300, 190);
			this.chkReturnErrorCodes.Margin = new System.Windows.Forms.Padding(12, 4, 0, 4);
			this.chkReturnErrorCodes.Name = "chkReturnErrorCodes";
			this.chkReturnErrorCodes.Properties.AutoWidth = true;
			this.chkReturnErrorCodes.Properties.Caption = "Print return code";
			this.chkReturnErrorCodes.Size = new System.Drawing.Size(103, 19);
			this.chkReturnErrorCodes.StyleController = this.lcMain;
			this.chkReturnErrorCodes.TabIndex = 108;
			this.chkReturnErrorCodes.CheckedChanged += new System.EventHandler(this.OptionsChanged);
			// 
			// chkDisableEcho
			// 
			this.chkDisableEcho.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkDisableEcho.EditValue = true;
			this.chkDisableEcho.Location = new System.Drawing.Point(186, 190);
			this.chkDisableEcho.Margin = new System.Windows.Forms.Padding(12, 4, 0, 4);
			this.chkDisableEcho.Name = "chkDisableEcho";
			this.chkDisableEcho.Properties.AutoWidth = true;
			this.chkDisableEcho.Properties.Caption = "Disable echo";
			this.chkDisableEcho.Size = new System.Drawing.Size(82, 19);
			this.chkDisableEcho.StyleController = this.lcMain;
			this.chkDisableEcho.TabIndex = 100;
			this.chkDisableEcho.CheckedChanged += new System.EventHandler(this.OptionsChanged);
			// 
			// chkForce
			// 
			this.chkForce.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkForce.EditValue = true;
			this.chkForce.Location = new System.Drawing.Point(105, 190);
			this.chkForce.Margin = new System.Windows.Forms.Padding(12, 4, 0, 4);
			this.chkForce.Name = "chkForce";
			this.chkForce.Properties.AutoWidth = true;
			this.chkForce.Properties.Caption = "Force";
			this.chkForce.Size = new System.Drawing.Size(49, 19);
			this.chkForce.StyleController = this.lcMain;
			this.chkForce.TabIndex = 98;
			this.chkForce.CheckedChanged += new System.EventHandler(this.OptionsChanged);
			// 
			// chkVerbose
			// 
			this.chkVerbose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkVerbose.EditValue = true;
			this.chkVerbose.Location = new System.Drawing.Point(12, 190);
			this.chkVerbose.Margin = new System.Windows.Forms.Padding(12, 4, 0, 4);
			this.chkVerbose.Name = "chkVerbose";
			this.chkVerbose.Properties.AutoWidth = true;
			this.chkVerbose.Properties.Caption = "Verbose";
			this.chkVerbose.Size = new System.Drawing.Size(61, 19);
			this.chkVerbose.StyleController = this.lcMain;
			this.chkVerbose.TabIndex = 96;
			this.chkVerbose.CheckedChanged += new System.EventHandler(this.OptionsChanged);
			// 
			// chkBatch
			// 
			this.chkBatch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkBatch.AutoSizeInLayoutControl = true;
			this.chkBatch.EditValue = true;
			this.chkBatch.Location = new System.Drawing.Point(12, 34);
			this.chkBatch.Name = "chkBatch";
			this.chkBatch.Properties.Caption = "Batch";
			this.chkBatch.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chkBatch.Properties.RadioGroupIndex = 0;
			this.chkBatch.Size = new System.Drawing.Size(49, 19);
			this.chkBatch.StyleController = this.lcMain;
			this.chkBatch.TabIndex = 144;
			this.chkBatch.CheckedChanged += new System.EventHandler(this.chk_Changed);
			// 
			// lcgMain
			// 
			this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.lcgMain.GroupBordersVisible = false;
			this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.layoutControlItem19,
            this.layoutControlItem20,
            this.lcDisableEcho,
            this.lcDisableEchoTip,
            this.layoutControlItem23,
            this.layoutControlItem24,
            this.emptySpaceItem15,
            this.layoutControlItem3,
            this.layoutControlItem1,
            this.lcgRedirectOutput,
            this.layoutControlItem25});
			this.lcgMain.Name = "Root";
			this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcgMain.Size = new System.Drawing.Size(596, 238);
			this.lcgMain.TextVisible = false;
			// 
			// layoutControlItem17
			// 
			this.layoutControlItem17.Control = this.chkVerbose;
			this.layoutControlItem17.Location = new System.Drawing.Point(0, 188);
			this.layoutControlItem17.MaxSize = new System.Drawing.Size(75, 0);
			this.layoutControlItem17.MinSize = new System.Drawing.Size(75, 23);
			this.layoutControlItem17.Name = "layoutControlItem17";
			this.layoutControlItem17.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.layoutControlItem17.Size = new System.Drawing.Size(75, 24);
			this.layoutControlItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem17.TextVisible = false;
			// 
			// layoutControlItem19
			// 
			this.layoutControlItem19.Control = this.chkForce;
			this.layoutControlItem19.Location = new System.Drawing.Point(103, 188);
			this.layoutControlItem19.MaxSize = new System.Drawing.Size(53, 24);
			this.layoutControlItem19.MinSize = new System.Drawing.Size(53, 24);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Size = new System.Drawing.Size(53, 24);
			this.layoutControlItem19.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem19.TextVisible = false;
			// 
			// lcDisableEcho
			// 
			this.lcDisableEcho.Control = this.chkDisableEcho;
			this.lcDisableEcho.Location = new System.Drawing.Point(184, 188);
			this.lcDisableEcho.MaxSize = new System.Drawing.Size(86, 24);
			this.lcDisableEcho.MinSize = new System.Drawing.Size(86, 24);
			this.lcDisableEcho.Name = "lcDisableEcho";
			this.lcDisableEcho.Size = new System.Drawing.Size(86, 24);
			this.lcDisableEcho.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lcDisableEcho.TextSize = new System.Drawing.Size(0, 0);
			this.lcDisableEcho.TextVisible = false;
			// 
			// layoutControlItem23
			// 
			this.layoutControlItem23.Control = this.chkReturnErrorCodes;
			this.layoutControlItem23.Location = new System.Drawing.Point(298, 188);
			this.layoutControlItem23.MaxSize = new System.Drawing.Size(107, 24);
			this.layoutControlItem23.MinSize = new System.Drawing.Size(107, 24);
			this.layoutControlItem23.Name = "layoutControlItem23";
			this.layoutControlItem23.Size = new System.Drawing.Size(107, 24);
			this.layoutControlItem23.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem23.TextVisible = false;
			// 
			// emptySpaceItem15
			// 
			this.emptySpaceItem15.AllowHotTrack = false;
			this.emptySpaceItem15.Location = new System.Drawing.Point(429, 188);
			this.emptySpaceItem15.MinSize = new System.Drawing.Size(104, 24);
			this.emptySpaceItem15.Name = "emptySpaceItem15";
			this.emptySpaceItem15.Size = new System.Drawing.Size(167, 24);
			this.emptySpaceItem15.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem15.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.chkBatch;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 32);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.layoutControlItem3.Size = new System.Drawing.Size(63, 26);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.chkPs;
			this.layoutControlItem1.Location = new System.Drawing.Point(63, 32);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(497, 26);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// lcgRedirectOutput
			// 
			this.lcgRedirectOutput.GroupBordersVisible = false;
			this.lcgRedirectOutput.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem28,
            this.layoutControlItem27,
            this.layoutControlItem26});
			this.lcgRedirectOutput.Location = new System.Drawing.Point(0, 212);
			this.lcgRedirectOutput.Name = "lcgRedirectOutput";
			this.lcgRedirectOutput.Size = new System.Drawing.Size(596, 26);
			// 
			// layoutControlItem27
			// 
			this.layoutControlItem27.Control = this.edtOutputPath;
			this.layoutControlItem27.Location = new System.Drawing.Point(184, 0);
			this.layoutControlItem27.MaxSize = new System.Drawing.Size(0, 24);
			this.layoutControlItem27.MinSize = new System.Drawing.Size(54, 24);
			this.layoutControlItem27.Name = "layoutControlItem27";
			this.layoutControlItem27.Size = new System.Drawing.Size(392, 26);
			this.layoutControlItem27.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem27.TextVisible = false;
			// 
			// layoutControlItem26
			// 
			this.layoutControlItem26.Control = this.chkOutput;
			this.layoutControlItem26.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem26.MaxSize = new System.Drawing.Size(184, 0);
			this.layoutControlItem26.MinSize = new System.Drawing.Size(184, 23);
			this.layoutControlItem26.Name = "layoutControlItem26";
			this.layoutControlItem26.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.layoutControlItem26.Size = new System.Drawing.Size(184, 26);
			this.layoutControlItem26.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem26.TextVisible = false;
			// 
			// layoutControlItem25
			// 
			this.layoutControlItem25.Control = this.btnCopyToClipboard;
			this.layoutControlItem25.Location = new System.Drawing.Point(560, 32);
			this.layoutControlItem25.Name = "layoutControlItem25";
			this.layoutControlItem25.Size = new System.Drawing.Size(36, 26);
			this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem25.TextVisible = false;
			// 
			// infoTipOutput
			// 
			this.infoTipOutput.Cursor = System.Windows.Forms.Cursors.Default;
			this.infoTipOutput.Location = new System.Drawing.Point(578, 214);
			this.infoTipOutput.Margin = new System.Windows.Forms.Padding(0, 8, 4, 4);
			this.infoTipOutput.Name = "infoTipOutput";
			this.infoTipOutput.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.infoTipOutput.Size = new System.Drawing.Size(16, 22);
			this.infoTipOutput.TabIndex = 96;
			// 
			// infoTipErrorCode
			// 
			this.infoTipErrorCode.Cursor = System.Windows.Forms.Cursors.Default;
			this.infoTipErrorCode.Location = new System.Drawing.Point(407, 190);
			this.infoTipErrorCode.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
			this.infoTipErrorCode.Name = "infoTipErrorCode";
			this.infoTipErrorCode.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.infoTipErrorCode.Size = new System.Drawing.Size(20, 20);
			this.infoTipErrorCode.TabIndex = 109;
			// 
			// infoTipVerbose
			// 
			this.infoTipVerbose.Cursor = System.Windows.Forms.Cursors.Default;
			this.infoTipVerbose.Location = new System.Drawing.Point(77, 190);
			this.infoTipVerbose.Margin = new System.Windows.Forms.Padding(2, 8, 4, 4);
			this.infoTipVerbose.Name = "infoTipVerbose";
			this.infoTipVerbose.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.infoTipVerbose.Size = new System.Drawing.Size(24, 20);
			this.infoTipVerbose.TabIndex = 97;
			// 
			// infoTipDisableEcho
			// 
			this.infoTipDisableEcho.Cursor = System.Windows.Forms.Cursors.Default;
			this.infoTipDisableEcho.Location = new System.Drawing.Point(272, 190);
			this.infoTipDisableEcho.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
			this.infoTipDisableEcho.Name = "infoTipDisableEcho";
			this.infoTipDisableEcho.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.infoTipDisableEcho.Size = new System.Drawing.Size(24, 20);
			this.infoTipDisableEcho.TabIndex = 101;
			// 
			// infoTipForce
			// 
			this.infoTipForce.Cursor = System.Windows.Forms.Cursors.Default;
			this.infoTipForce.Location = new System.Drawing.Point(158, 190);
			this.infoTipForce.Margin = new System.Windows.Forms.Padding(2, 8, 4, 4);
			this.infoTipForce.Name = "infoTipForce";
			this.infoTipForce.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.infoTipForce.Size = new System.Drawing.Size(24, 20);
			this.infoTipForce.TabIndex = 99;
			// 
			// edtBatchEditor
			// 
			this.edtBatchEditor.AllowEnterNewLine = false;
			this.edtBatchEditor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.edtBatchEditor.HandleScrollBar = false;
			this.edtBatchEditor.Location = new System.Drawing.Point(2, 60);
			this.edtBatchEditor.Margin = new System.Windows.Forms.Padding(0);
			this.edtBatchEditor.Name = "edtBatchEditor";
			this.edtBatchEditor.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.edtBatchEditor.Size = new System.Drawing.Size(592, 126);
			this.edtBatchEditor.TabIndex = 30;
			// 
			// lblBatchScript
			// 
			this.lblBatchScript.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBatchScript.Appearance.Options.UseFont = true;
			this.lblBatchScript.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.lblBatchScript.BottomSpacing = false;
			this.lblBatchScript.Image = null;
			this.lblBatchScript.Location = new System.Drawing.Point(2, 2);
			this.lblBatchScript.MinimumSize = new System.Drawing.Size(0, 28);
			this.lblBatchScript.Name = "lblBatchScript";
			this.lblBatchScript.Size = new System.Drawing.Size(592, 28);
			this.lblBatchScript.TabIndex = 87;
			this.lblBatchScript.Title = "Script";
			this.lblBatchScript.TopSpacing = false;
			// 
			// layoutControlItem14
			// 
			this.layoutControlItem14.Control = this.lblBatchScript;
			this.layoutControlItem14.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem14.MaxSize = new System.Drawing.Size(0, 32);
			this.layoutControlItem14.MinSize = new System.Drawing.Size(43, 32);
			this.layoutControlItem14.Name = "layoutControlItem14";
			this.layoutControlItem14.Size = new System.Drawing.Size(596, 32);
			this.layoutControlItem14.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem14.TextVisible = false;
			// 
			// layoutControlItem15
			// 
			this.layoutControlItem15.Control = this.edtBatchEditor;
			this.layoutControlItem15.Location = new System.Drawing.Point(0, 58);
			this.layoutControlItem15.MinSize = new System.Drawing.Size(5, 5);
			this.layoutControlItem15.Name = "layoutControlItem15";
			this.layoutControlItem15.Size = new System.Drawing.Size(596, 130);
			this.layoutControlItem15.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem15.TextVisible = false;
			// 
			// layoutControlItem18
			// 
			this.layoutControlItem18.Control = this.infoTipVerbose;
			this.layoutControlItem18.Location = new System.Drawing.Point(75, 188);
			this.layoutControlItem18.MaxSize = new System.Drawing.Size(28, 24);
			this.layoutControlItem18.MinSize = new System.Drawing.Size(28, 24);
			this.layoutControlItem18.Name = "layoutControlItem18";
			this.layoutControlItem18.Size = new System.Drawing.Size(28, 24);
			this.layoutControlItem18.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem18.TextVisible = false;
			// 
			// layoutControlItem20
			// 
			this.layoutControlItem20.Control = this.infoTipForce;
			this.layoutControlItem20.Location = new System.Drawing.Point(156, 188);
			this.layoutControlItem20.MaxSize = new System.Drawing.Size(28, 24);
			this.layoutControlItem20.MinSize = new System.Drawing.Size(28, 24);
			this.layoutControlItem20.Name = "layoutControlItem20";
			this.layoutControlItem20.Size = new System.Drawing.Size(28, 24);
			this.layoutControlItem20.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem20.TextVisible = false;
			// 
			// lcDisableEchoTip
			// 
			this.lcDisableEchoTip.Control = this.infoTipDisableEcho;
			this.lcDisableEchoTip.Location = new System.Drawing.Point(270, 188);
			this.lcDisableEchoTip.MaxSize = new System.Drawing.Size(28, 24);
			this.lcDisableEchoTip.MinSize = new System.Drawing.Size(28, 24);
			this.lcDisableEchoTip.Name = "lcDisableEchoTip";
			this.lcDisableEchoTip.Size = new System.Drawing.Size(28, 24);
			this.lcDisableEchoTip.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lcDisableEchoTip.TextSize = new System.Drawing.Size(0, 0);
			this.lcDisableEchoTip.TextVisible = false;
			// 
			// layoutControlItem24
			// 
			this.layoutControlItem24.Control = this.infoTipErrorCode;
			this.layoutControlItem24.Location = new System.Drawing.Point(405, 188);
			this.layoutControlItem24.MaxSize = new System.Drawing.Size(24, 24);
			this.layoutControlItem24.MinSize = new System.Drawing.Size(24, 24);
			this.layoutControlItem24.Name = "layoutControlItem24";
			this.layoutControlItem24.Size = new System.Drawing.Size(24, 24);
			this.layoutControlItem24.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem24.TextVisible = false;
			// 
			// layoutControlItem28
			// 
			this.layoutControlItem28.Control = this.infoTipOutput;
			this.layoutControlItem28.Location = new System.Drawing.Point(576, 0);
			this.layoutControlItem28.MaxSize = new System.Drawing.Size(20, 26);
			this.layoutControlItem28.MinSize = new System.Drawing.Size(20, 26);
			this.layoutControlItem28.Name = "layoutControlItem28";
			this.layoutControlItem28.Size = new System.Drawing.Size(20, 26);
			this.layoutControlItem28.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem28.TextVisible = false;
			// 
			// AxSaveAsBatch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.lcMain);
			this.Margin = new System.Windows.Forms.Padding(8);
			this.Name = "AxSaveAsBatch";
			this.Size = new System.Drawing.Size(596, 238);
			((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
			this.lcMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkPs.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtOutputPath.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOutput.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkReturnErrorCodes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDisableEcho.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkForce.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkVerbose.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBatch.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcDisableEcho)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgRedirectOutput)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcDisableEchoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
