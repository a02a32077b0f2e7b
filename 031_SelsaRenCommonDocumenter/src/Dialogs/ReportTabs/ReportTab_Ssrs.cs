using SelsaRen.Common.Dependency.Interfaces;
using SelsaRen.Common.Documenter.Classes.Options;
using System;
using System.Windows.Forms;

namespace SelsaRen.Common.Documenter.Dialogs.ReportTabs
{
	public partial class ReportTab_SSRS : IDocumenterTab
	{
		public ReportTab_SSRS(ISkinSupport skinSupport)
		{
			InitializeComponent();

			this.InitSkinSupport(skinSupport);
		}

		#region Methods

		public DocumentType GetDocumentType()
		{
			return DocumentType.Ssrs;
		}

		/// <summary>
		/// Builds options from the checkboxes; shared data sources are only on while their own box
		/// and either reports or shared datasets is ticked.
		/// </summary>
		public object GetOptions()
		{
			SsrsDocOptions docOptions = new SsrsDocOptions();

			//Reports - don't check if separted folder is chcked
			docOptions.Reports = checkBoxObjects_Reports.Checked;
			//Datasets - don't check if separated folder is chcked
			docOptions.SharedDatasets = checkBoxObjects_SharedDataSets.Checked;
			//Datasources - don't check if separted folder is chcked
			docOptions.SharedDataSources =
				(checkBoxObjects_SharedDataSets.Checked || checkBoxObjects_Reports.Checked) && checkBoxObjects_SharedDataSources.Checked;
			//Folders
			docOptions.Folders = checkBoxObjects_Folders.Checked;
			//Data source
			docOptions.DataSources = checkBoxObjects_DataSources.Checked;
			return docOptions;
		}

		public void SetOptions(object docOptions)
		{
			// A null argument only clears the two formatting boxes; the object checkboxes keep
			// their current state.
			if (docOptions == null)
			{
				checkBoxFormatting_EmbedAssets.Checked = false;
				checkBoxFormatting_DecodeEntityRefs.Checked = false;

				return;
			}

			// Throws InvalidCastException if the caller passes anything other than SsrsDocOptions.
			SsrsDocOptions ssrsDocOptions = (SsrsDocOptions)docOptions;

			//Reports
			checkBoxObjects_Reports.Checked = ssrsDocOptions.Reports;

			//Shared_Datasets
			checkBoxObjects_SharedDataSets.Checked = ssrsDocOptions.SharedDatasets;

			//Shared_Datasources
			checkBoxObjects_SharedDataSources.Checked =
				(checkBoxObjects_SharedDataSets.Checked || checkBoxObjects_Reports.Checked) ? ssrsDocOptions.SharedDataSources : false;

			//Folders
			checkBoxObjects_Folders.Checked = ssrsDocOptions.Folders;

			//Data source
			checkBoxObjects_DataSources.Checked = ssrsDocOptions.DataSources;
		}

		/// <summary>
		/// Passing null means only the formatting boxes are reset.
		/// </summary>
		public void UnsetOptions()
		{
			SetOptions(null);
		}

		public Control GetMainForm()
		{
			return this;
		}

		#endregion

		#region Events

		/// <summary>
		/// The data sources and shared datasets boxes are shown only while reports are ticked; the
		/// shared data sources controls stay visible while either reports or datasets is ticked.
		/// </summary>
		private void checkBoxObjects_Reports_CheckedChanged(object sender, EventArgs e)
		{
			checkBoxObjects_DataSources.Visible = checkBoxObjects_SharedDataSets.Visible =
				checkBoxObjects_Reports.Checked;

			textBoxObjects_DataSources.Visible = checkBoxObjects_SharedDataSources.Visible =
				(checkBoxObjects_SharedDataSets.Checked || checkBoxObjects_Reports.Checked);
		}

		/// <summary>
		/// Repeats the visibility rule for the shared data sources controls so that toggling either
		/// box leaves them consistent.
		/// </summary>
		private void checkBoxObjects_SharedDataSets_CheckedChanged(object sender, EventArgs e)
		{
			checkBoxObjects_DataSources.Visible = checkBoxObjects_Reports.Checked;

			textBoxObjects_DataSources.Visible = checkBoxObjects_SharedDataSources.Visible =
				(checkBoxObjects_SharedDataSets.Checked || checkBoxObjects_Reports.Checked);
		}

		#endregion
	}
}
