using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting.Obfuscation;
using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Controls.Options
{
	public class Obfuscation: AxSettingsPanel
	{
		private IContainer components = null;

		private AxCheckBox chkWrapping;
		private AxRadioButton rbtRandom;
		private AxCheckBox chkRandomizeKeywordsCase;
		private AxCheckBox chkRemoveComments;
		private AxRadioButtonIntUpDown rbtFixed;
		private AxRadioButton rbtSingle;

		/// <summary>
		/// Starts as a default instance and is replaced by each object passed to FetchProfile.
		/// </summary>
		private ObfuscationOptions m_obfuscationOptions = new ObfuscationOptions();
		public ObfuscationOptions ObfusctionOptions
		{
			get
			{
				return m_obfuscationOptions;
			}
		}

		public Obfuscation()
			: base()
		{
			InitializeComponent();
			SetupTab();
		}

		protected override void SetupHierarchy()
		{
			chkWrapping.AddChildren(new List<AxControl>() { rbtSingle, rbtFixed, rbtRandom });
		}

		protected override void SetupSiblings()
		{
			AxControl.ConnectSibilings(new List<AxControl>() { rbtSingle, rbtFixed, rbtRandom });
		}

		protected override void SetToolTipsText()
		{
			chkWrapping.ToolTipText = FormattingTooltips.OBFUSCATION_WRAPPING;
			rbtSingle.ToolTipText = FormattingTooltips.OBFUSCATION_WRAPPING_SINGLE;
			rbtFixed.ToolTipText = FormattingTooltips.OBFUSCATION_WRAPPING_FIXED;
			rbtRandom.ToolTipText = FormattingTooltips.OBFUSCATION_WRAPPING_RANDOM;
			chkRandomizeKeywordsCase.ToolTipText = FormattingTooltips.OBFUSCATION_RANDOMIZE_KEYWORDS_CASE;
			chkRemoveComments.ToolTipText = FormattingTooltips.OBFUSCATION_REMOVE_COMMENTS;
		}

		#region Public methods

		public void FetchProfile(ObfuscationOptions oo)
		{
			// Going through an object variable selects the StoreProfile(ref object) overload
			// rather than the typed one below.
			object o = oo;
			StoreProfile(ref o);

			// The controls are set only while common events are detached, and one
			// OnSettingsChanged follows once every field is loaded.
			DeAssignCommonEvents(null);

			m_obfuscationOptions = oo;

			chkWrapping.Checked = oo.Wrapping;
			rbtSingle.Checked = oo.WrappingType == LineLenghtType.Single;
			rbtRandom.Checked = oo.WrappingType == LineLenghtType.Random;
			rbtFixed.Checked = oo.WrappingType == LineLenghtType.Fixed;
			// The length is loaded even when Fixed is not chosen, so the value is kept for later.
			rbtFixed.Value = oo.LineLenght;

			chkRandomizeKeywordsCase.Checked = oo.RandomizeKeywordsCase;
			chkRemoveComments.Checked = oo.RemoveComments;

			AssignCommonEvents(null);
			OnSettingsChanged(new EventArgs());
		}

		public void StoreProfile(ref ObfuscationOptions oo)
		{
			object o = oo;
			StoreProfile(ref o);

			oo.Wrapping = chkWrapping.Checked;

			// If several buttons were checked, the last test wins; if none is checked,
			// WrappingType keeps its old value.
			if (rbtRandom.Checked) oo.WrappingType = LineLenghtType.Random;
			if (rbtFixed.Checked) oo.WrappingType = LineLenghtType.Fixed;
			if (rbtSingle.Checked) oo.WrappingType = LineLenghtType.Single;

			// The length is stored whatever the wrapping type, within the 20 to 600 range set on
			// rbtFixed.
			oo.LineLenght = rbtFixed.Value;
			oo.RandomizeKeywordsCase = chkRandomizeKeywordsCase.Checked;
			oo.RemoveComments = chkRemoveComments.Checked;
		}

		#endregion

		protected override void LoadMinMaxForNums()
		{ }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The rows dock to the top in reverse order of adding, which stacks them to match their
		/// Location Y values from 0 to 104.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkWrapping = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
			this.rbtRandom = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
			this.chkRandomizeKeywordsCase = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
			this.chkRemoveComments = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
			this.rbtFixed = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButtonIntUpDown();
			this.rbtSingle = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
			this.SuspendLayout();
			// 
			// chkWrapping
			// 
			this.chkWrapping.AutoSize = false;
			this.chkWrapping.AxParent = null;
			this.chkWrapping.BackColor = System.Drawing.Color.White;
			this.chkWrapping.CheckBoxManualWidth = 73;
			this.chkWrapping.Checked = false;
			this.chkWrapping.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkWrapping.Location = new System.Drawing.Point(0, 0);
			this.chkWrapping.MaximumSize = new System.Drawing.Size(0, 21);
			this.chkWrapping.MinimumSize = new System.Drawing.Size(0, 21);
			this.chkWrapping.Name = "chkWrapping";
			this.chkWrapping.Padding = new System.Windows.Forms.Padding(20, 1, 1, 1);
			this.chkWrapping.Size = new System.Drawing.Size(254, 21);
			this.chkWrapping.TabIndex = 0;
			this.chkWrapping.TextLeft = "Wrapping";
			this.chkWrapping.ToolTipVisible = true;
			// 
			// rbtRandom
			// 
			this.rbtRandom.AutoSize = false;
			this.rbtRandom.AxParent = null;
			this.rbtRandom.BackColor = System.Drawing.Color.White;
			this.rbtRandom.Checked = false;
			this.rbtRandom.Dock = System.Windows.Forms.DockStyle.Top;
			this.rbtRandom.Location = new System.Drawing.Point(0, 64);
			this.rbtRandom.Margin = new System.Windows.Forms.Padding(0);
			this.rbtRandom.MaximumSize = new System.Drawing.Size(0, 19);
			this.rbtRandom.MinimumSize = new System.Drawing.Size(0, 19);
			this.rbtRandom.Name = "rbtRandom";
			this.rbtRandom.Padding = new System.Windows.Forms.Padding(40, 1, 1, 1);
			this.rbtRandom.Size = new System.Drawing.Size(254, 19);
			this.rbtRandom.TabIndex = 1;
			this.rbtRandom.TextLeft = "Random";
			this.rbtRandom.ToolTipVisible = true;
			// 
			// chkRandomizeKeywordsCase
			// 
			this.chkRandomizeKeywordsCase.AutoSize = false;
			this.chkRandomizeKeywordsCase.AxParent = null;
			this.chkRandomizeKeywordsCase.BackColor = System.Drawing.Color.White;
			this.chkRandomizeKeywordsCase.CheckBoxManualWidth = 155;
			this.chkRandomizeKeywordsCase.Checked = false;
			this.chkRandomizeKeywordsCase.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkRandomizeKeywordsCase.Location = new System.Drawing.Point(0, 83);
			this.chkRandomizeKeywordsCase.MaximumSize = new System.Drawing.Size(0, 21);
			this.chkRandomizeKeywordsCase.MinimumSize = new System.Drawing.Size(0, 21);
			this.chkRandomizeKeywordsCase.Name = "chkRandomizeKeywordsCase";
			this.chkRandomizeKeywordsCase.Padding = new System.Windows.Forms.Padding(20, 1, 1, 1);
			this.chkRandomizeKeywordsCase.Size = new System.Drawing.Size(254, 21);
			this.chkRandomizeKeywordsCase.TabIndex = 3;
			this.chkRandomizeKeywordsCase.TextLeft = "Randomize keywords case";
			this.chkRandomizeKeywordsCase.ToolTipVisible = true;
			// 
			// chkRemoveComments
			// 
			this.chkRemoveComments.AutoSize = false;
			this.chkRemoveComments.AxParent = null;
			this.chkRemoveComments.BackColor = System.Drawing.Color.White;
			this.chkRemoveComments.CheckBoxManualWidth = 116;
			this.chkRemoveComments.Checked = false;
			this.chkRemoveComments.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkRemoveComments.Location = new System.Drawing.Point(0, 104);
			this.chkRemoveComments.MaximumSize = new System.Drawing.Size(0, 21);
			this.chkRemoveComments.MinimumSize = new System.Drawing.Size(0, 21);
			this.chkRemoveComments.Name = "chkRemoveComments";
			this.chkRemoveComments.Padding = new System.Windows.Forms.Padding(20, 1, 1, 1);
			this.chkRemoveComments.Size = new System.Drawing.Size(254, 21);
			this.chkRemoveComments.TabIndex = 4;
			this.chkRemoveComments.TextLeft = "Remove comments";
			this.chkRemoveComments.ToolTipVisible = true;
			// 
			// rbtFixed
			// 
			this.rbtFixed.AutoSize = false;
			this.rbtFixed.AxParent = null;
			this.rbtFixed.BackColor = System.Drawing.Color.White;
			this.rbtFixed.Checked = false;
			this.rbtFixed.Dock = System.Windows.Forms.DockStyle.Top;
			this.rbtFixed.IntUpDownWidth = 33;
			this.rbtFixed.Location = new System.Drawing.Point(0, 40);
			this.rbtFixed.Margin = new System.Windows.Forms.Padding(0);
			this.rbtFixed.Maximum = 600;
			this.rbtFixed.MaximumSize = new System.Drawing.Size(0, 24);
			this.rbtFixed.Minimum = 20;
			this.rbtFixed.MinimumSize = new System.Drawing.Size(237, 24);
			this.rbtFixed.Name = "rbtFixed";
			this.rbtFixed.Padding = new System.Windows.Forms.Padding(40, 1, 1, 1);
			this.rbtFixed.Size = new System.Drawing.Size(254, 24);
			this.rbtFixed.TabIndex = 5;
			this.rbtFixed.TextLeft = "Fixed to";
			this.rbtFixed.TextRight = "characters";
			this.rbtFixed.ToolTipVisible = true;
			this.rbtFixed.Value = 20;
			// 
			// rbtSingle
			// 
			this.rbtSingle.AutoSize = false;
			this.rbtSingle.AxParent = null;
			this.rbtSingle.BackColor = System.Drawing.Color.White;
			this.rbtSingle.Checked = false;
			this.rbtSingle.Dock = System.Windows.Forms.DockStyle.Top;
			this.rbtSingle.Location = new System.Drawing.Point(0, 21);
			this.rbtSingle.Margin = new System.Windows.Forms.Padding(0);
			this.rbtSingle.MaximumSize = new System.Drawing.Size(0, 19);
			this.rbtSingle.MinimumSize = new System.Drawing.Size(0, 19);
			this.rbtSingle.Name = "rbtSingle";
			this.rbtSingle.Padding = new System.Windows.Forms.Padding(40, 1, 1, 1);
			this.rbtSingle.Size = new System.Drawing.Size(254, 19);
			this.rbtSingle.TabIndex = 6;
			this.rbtSingle.TextLeft = "Single line";
			this.rbtSingle.ToolTipVisible = true;
			// 
			// Obfuscation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.chkRemoveComments);
			this.Controls.Add(this.chkRandomizeKeywordsCase);
			this.Controls.Add(this.rbtRandom);
			this.Controls.Add(this.rbtFixed);
			this.Controls.Add(this.rbtSingle);
			this.Controls.Add(this.chkWrapping);
			this.Name = "Obfuscation";
			this.Size = new System.Drawing.Size(254, 129);
			this.ResumeLayout(false);
		}

	}
}
