/*
 * Builds a summary view of one Resultset inside a DevExpress user control, covering pass, fail,
 * error and ignore percentages, severity percentages, pie charts, and statistics per category and
 * per object type. Both constructors run InitializeComponent and then SetIconts, but only the
 * second supplies the ControllerWrapper and Resultset that DataBind needs. When the control loads,
 * OnLoad runs DataBind inside a WaitingOperation scope, and DataBind fills labels, charts and
 * layout groups in a fixed order. The per-status counts are fields that the percent getters fill
 * lazily, and a status is counted only while its field is still zero.
 */
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.UI.Classes.Helpers;
using WaitingOperation = SelsaRen.Manage.UI.Classes.Helpers.WaitingOperation;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.Documenter.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Manage.UI.Forms
{
    public partial class ResultSummaryFormDevX : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Chosen in DataBind before any chart method runs: Beige for the dark theme name, Black
        /// for every other theme.
        /// </summary>
        private Color pieTextColor;

        #region Designer fields

        /// <summary>
        /// These controls are created by InitializeComponent, so none can be used before it runs.
        /// The shown code writes percent text into the lbl*Result labels for the four statuses and
        /// three severities, and sets images on seven of the PictureEdit boxes. It also passes the
        /// sixteen layoutControlGroupMy* groups, as two sets of eight, to the statistics builder.
        /// </summary>
        private LayoutWrapper layoutWrapper1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutWrapper layoutWrapper3;
        private LayoutControlGroup SourceLayoutWrapper;
        private LayoutWrapper layoutWrapper2;
        private LayoutControlGroup CategoryLayoutWrapper;
        private LayoutWrapper SeverityLayoutWrapper;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutWrapper ResultLayoutWrapper;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private PictureEdit pbPass;
        private LayoutControlItem layoutControlItem8;
        private LabelControl lblFail;
        private PictureEdit pbFail;
        private AxChart axPieChartResult;
        private LabelControl lblPass;
        private LayoutControlItem layoutControlItem9;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlItem layoutControlItem11;
        private EmptySpaceItem emptySpaceItem1;
        private LabelControl lblError;
        private LabelControl lblIgnore;
        private PictureEdit pbError;
        private PictureEdit pbIgnore;
        private LayoutControlItem layoutControlItem12;
        private LayoutControlItem layoutControlItem13;
        private LayoutControlItem layoutControlItem14;
        private LayoutControlItem layoutControlItem15;
        private EmptySpaceItem emptySpaceItem3;
        private EmptySpaceItem emptySpaceItem4;
        private LabelControl lblErrorResult;
        private LabelControl lblIgnoreResult;
        private LabelControl lblFailResult;
        private LabelControl lblPassResult;
        private LayoutControlItem layoutControlItem16;
        private LayoutControlItem layoutControlItem17;
        private LayoutControlItem layoutControlItem18;
        private LayoutControlItem layoutControlItem19;
        private LabelControl lblLow;
        private LabelControl lblMedium;
        private LabelControl lblHigh;
        private AxChart axChartSeverity;
        private LayoutControlItem layoutControlItem20;
        private LayoutControlItem lowControlItem;
        private LayoutControlItem mediumControlItem;
        private LayoutControlItem highControlItem;
        private LabelControl lblLowResult;
        private LabelControl lblMediumResult;
        private LabelControl lblHighResult;
        private PictureEdit pbLow;
        private PictureEdit pbMedium;
        private PictureEdit pbHigh;
        private LayoutControlItem lowPictureControlItem;
        private LayoutControlItem highPictureControlItem;
        private LayoutControlItem mediumPictureControlItem;
        private LayoutControlItem lblLowResultControlItem;
        private LayoutControlItem lblMediumResultControlItem;
        private LayoutControlItem lblHighResultControlItem;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem6;
        private EmptySpaceItem emptySpaceItem7;
        private AxChart axChartCategory;
        private LayoutControlItem layoutControlItem30;
        private LayoutWrapper layoutWrapper6;
        private LayoutControlGroup layoutControlGroup4;
        private LayoutControlItem layoutControlItem21;
        private LabelControl lblSource;
        private LabelControl lblDabase;
        private LabelControl lblServer;
        private LabelControl lblRulebase;
        private LayoutControlItem layoutControlItem31;
        private LayoutControlItem layoutControlItem32;
        private LayoutControlItem layoutControlItem33;
        private EmptySpaceItem emptySpaceItem10;
        private EmptySpaceItem emptySpaceItem11;
        private EmptySpaceItem emptySpaceItem12;
        private EmptySpaceItem emptySpaceItem13;
        private LayoutControlItem layoutControlItem34;
        private EmptySpaceItem emptySpaceItem8;
        private EmptySpaceItem emptySpaceItem14;
        private LabelControl lblSummary;
        private LabelControl lblImpactScore;
        private LabelControl lblResult;
        private LabelControl lblAttribution;
        private LabelControl lblDatabaseResult;
        private LabelControl lblServerResult;
        private LabelControl lblRulabseResult;
        private LayoutControlItem layoutControlItem35;
        private LayoutControlItem layoutControlItem36;
        private LayoutControlItem layoutControlItem37;
        private EmptySpaceItem emptySpaceItem17;
        private EmptySpaceItem emptySpaceItem15;
        private EmptySpaceItem emptySpaceItem16;
        private EmptySpaceItem emptySpaceItem18;
        private LayoutControlItem attributionControlItem;
        private LayoutControlItem layoutControlItem39;
        private LayoutControlItem layoutControlItem40;
        private EmptySpaceItem emptySpaceItem27;
        private EmptySpaceItem emptySpaceItem29;
        private EmptySpaceItem emptySpaceItem25;
        private EmptySpaceItem emptySpaceItem26;
        private LayoutControlItem layoutControlItem41;
        private EmptySpaceItem emptySpaceItem20;
        private EmptySpaceItem emptySpaceItem21;
        private EmptySpaceItem emptySpaceItem22;
        private EmptySpaceItem emptySpaceItem23;
        private EmptySpaceItem emptySpaceItem24;
        private LabelControl lblResultScore;
        private LabelControl lblAttributionResult;
        private LayoutControlItem attributionControlItemResult;
        private EmptySpaceItem emptySpaceItem28;
        private LayoutControlItem layoutControlItem43;
        private LabelControl lblImpactScoreResult;
        private LayoutControlItem layoutControlItem44;
        private EmptySpaceItem emptySpaceItem32;
        private EmptySpaceItem emptySpaceItem30;
        private EmptySpaceItem emptySpaceItem31;
        private EmptySpaceItem emptySpaceItem33;
        private EmptySpaceItem emptySpaceItem34;
        private EmptySpaceItem emptySpaceItem9;
        private LabelControl lblDurationResult;
        private LabelControl lblObjectProcessedResult;
        private LabelControl lblRuleProcessedResult;
        private LabelControl lblJob;
        private LabelControl lblObjectProcessed;
        private LabelControl lblRuleProcessed;
        private LabelControl lblDuration;
        private LayoutControlItem layoutControlItem45;
        private LayoutControlItem layoutControlItem46;
        private LayoutControlItem layoutControlItem47;
        private LayoutControlItem layoutControlItem48;
        private EmptySpaceItem emptySpaceItem37;
        private EmptySpaceItem emptySpaceItem35;
        private EmptySpaceItem emptySpaceItem38;
        private EmptySpaceItem emptySpaceItem36;
        private EmptySpaceItem emptySpaceItem39;
        private LayoutControlItem layoutControlItem49;
        private EmptySpaceItem emptySpaceItem40;
        private LayoutControlItem layoutControlItem50;
        private LayoutControlItem layoutControlItem51;
        private EmptySpaceItem emptySpaceItem42;
        private EmptySpaceItem emptySpaceItem43;
        private EmptySpaceItem emptySpaceItem41;
        private EmptySpaceItem emptySpaceItem19;
        private LabelControl lblRulebasePF;
        private PictureEdit pbRulebasePF;
        private LayoutControlItem layoutControlItem22;
        private LayoutControlItem layoutControlItem23;
        private EmptySpaceItem emptySpaceItem58;
        private EmptySpaceItem emptySpaceItem59;
        private EmptySpaceItem emptySpaceItem45;
        private TabPane tabPane1;
        private TabNavigationPage tabNavigationPage1;
        private TabNavigationPage tabNavigationPage2;
        private LayoutWrapper layoutWrapper5;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlGroup layoutControlGroupMy7;
        private LayoutControlGroup layoutControlGroupMy8;
        private LayoutControlGroup layoutControlGroupMy9;
        private LayoutControlGroup layoutControlGroupMy10;
        private LayoutControlGroup layoutControlGroupMy11;
        private LayoutControlGroup layoutControlGroupMy12;
        private EmptySpaceItem emptySpaceItem52;
        private EmptySpaceItem emptySpaceItem54;
        private EmptySpaceItem emptySpaceItem55;
        private EmptySpaceItem emptySpaceItem56;
        private EmptySpaceItem emptySpaceItem53;
        private TabNavigationPage tabNavigationPage3;
        private LayoutWrapper layoutWrapper8;
        private LabelControl lblBError;
        private LabelControl labelControl2;
        private LabelControl lblBIgnore;
        private LabelControl labelControl9;
        private LabelControl lblBPass;
        private LabelControl labelControl7;
        private LabelControl lblBFail;
        private LabelControl labelControl5;
        private LabelControl lblBTotal;
        private LabelControl labelControl3;
        private LayoutControlGroup layoutControlGroup6;
        private EmptySpaceItem emptySpaceItem60;
        private EmptySpaceItem emptySpaceItem62;
        private EmptySpaceItem emptySpaceItem67;
        private EmptySpaceItem emptySpaceItem68;
        private LayoutControlGroup layoutControlGroup8;
        private LayoutControlGroup layoutControlGroup15;
        private LayoutControlItem layoutControlItem27;
        private LayoutControlItem layoutControlItem28;
        private LayoutControlGroup layoutControlGroup9;
        private LayoutControlGroup layoutControlGroup16;
        private LayoutControlItem layoutControlItem29;
        private LayoutControlItem layoutControlItem52;
        private LayoutControlGroup layoutControlGroup10;
        private LayoutControlGroup layoutControlGroup17;
        private LayoutControlItem layoutControlItem54;
        private LayoutControlItem layoutControlItem55;
        private LayoutControlGroup layoutControlGroup12;
        private LayoutControlGroup layoutControlGroup18;
        private LayoutControlItem layoutControlItem56;
        private LayoutControlItem layoutControlItem57;
        private EmptySpaceItem emptySpaceItem70;
        private LayoutControlGroup layoutControlGroup11;
        private LayoutControlGroup layoutControlGroup13;
        private LayoutControlItem layoutControlItem58;
        private LayoutControlItem layoutControlItem59;
        private LayoutControlItem layoutControlItem5;
        private LayoutWrapper layoutWrapper4;
        private LayoutControlGroup layoutControlGroup19;
        private LayoutControlGroup layoutControlGroupMy4;
        private LayoutControlGroup layoutControlGroupMy6;
        private LayoutControlGroup layoutControlGroupMy5;
        private LayoutControlGroup layoutControlGroupMy3;
        private LayoutControlGroup layoutControlGroupMy2;
        private LayoutControlGroup layoutControlGroupMy1;
        private EmptySpaceItem emptySpaceItem46;
        private EmptySpaceItem emptySpaceItem47;
        private EmptySpaceItem emptySpaceItem51;
        private EmptySpaceItem emptySpaceItem48;
        private EmptySpaceItem emptySpaceItem49;
        private EmptySpaceItem emptySpaceItem61;
        private LayoutControlGroup layoutControlGroupMyCatTotalPercent;
        private EmptySpaceItem emptySpaceItem50;
        private LayoutControlGroup layoutControlGroupMyCatFailPercent;
        private EmptySpaceItem emptySpaceItem63;
        private EmptySpaceItem emptySpaceItem65;
        private LayoutControlGroup layoutControlGroupMyTypeTotalPercent;
        private EmptySpaceItem emptySpaceItem66;
        private LayoutControlGroup layoutControlGroupMyTypeFailPercent;
        private EmptySpaceItem emptySpaceItem57;

        #endregion

        #region Fields

        List<string> alighnColumn = new List<string>();

        private List<string> randomColorName = new List<string>();

        private ControllerWrapper dc = null;

        /// <summary>
        /// Stays null when the parameterless constructor is used, and DataBind then returns without
        /// touching any control.
        /// </summary>
        private Resultset summaryResultset = null;
        /// <summary>
        /// All counts start at zero, and the Get*RulesCount methods treat zero as not yet counted.
        /// For example, PassRulesCount moves from 0 to its real value on the first call and is left
        /// alone on later calls.
        /// </summary>
        private int m_passRulesCount = 0;
        private int m_ignoreRulesCount = 0;
        private int m_failRulesCount = 0;
        private int m_errorRulesCount = 0;
        private int m_lowRulesCount = 0;
        private int m_mediumRulesCount = 0;
        private int m_highRulesCount = 0;
        /// <summary>
        /// These start as empty lists with each instance, so they are not null when DataBind's
        /// processing steps run.
        /// </summary>
        List<string> processed_categories = new List<string>();
        List<string> processed_object_types = new List<string>();
        List<KeyValuePair<string, int>> processed_categories_count = new List<KeyValuePair<string, int>>();
        List<CategoryObjectTypeStatistics> category_statistics = new List<CategoryObjectTypeStatistics>();

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors


        /// <summary>
        /// Leaves summaryResultset and dc null. A control built this way shows only its designer
        /// layout and icons, because DataBind stops at its null check.
        /// </summary>
        public ResultSummaryFormDevX()
        {
            InitializeComponent();
            SetIconts();
        }

        /// <summary>
        /// InitializeComponent must run before SetIconts, because SetIconts writes to PictureEdit
        /// controls that InitializeComponent creates. Both values are stored without checks, and
        /// DataBind later reads dc.Options.Theme once the resultset is non-null.
        /// </summary>
        public ResultSummaryFormDevX(ControllerWrapper controller, Resultset results)
        {
            InitializeComponent();
            SetIconts();
            summaryResultset = results;
            dc = controller;
        }


        #endregion


        #region Events

        /// <summary>
        /// The using block disposes the WaitingOperation when DataBind returns or throws, so the
        /// scope covers the base load and the whole binding pass.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            using (new WaitingOperation(this))
            {
                // Runs the base Load handling first, so Load event subscribers run before any
                // label or chart is filled.
                base.OnLoad(e);

                DataBind();
            }
        }

        /// <summary>
        /// Handler for the chart's CustomDrawSeriesPoint event. It runs for each point as it is
        /// drawn and appends a percent sign to the label text the chart has already produced, so a
        /// label of 37.5 shows as 37.5%. The severity and category handlers below do the same for
        /// their charts.
        /// </summary>
        private void resultPieChert_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            e.LabelText = e.LabelText + "%";
        }

        private void severityPieChert_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            e.LabelText = e.LabelText + "%";
        }

        private void categoryPieChert_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            e.LabelText = e.LabelText + "%";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read-only access to the stored resultset; every count and percent method goes through
        /// it.
        /// </summary>
        private SelsaRen.Enforce.Engine.Model.Resultset SummaryResultset
        {
            get
            {
                return summaryResultset;
            }
        }

        /// <summary>
        /// These four properties wrap the pass, fail, error and ignore count fields, so the ++ in
        /// the counting loops reads and writes the backing field. The low, medium and high counts
        /// have no such properties here.
        /// </summary>
        private int PassRulesCount
        {
            get
            {
                return m_passRulesCount;
            }
            set
            {
                m_passRulesCount = value;
            }
        }

        private int FailRulesCount
        {
            get
            {
                return m_failRulesCount;
            }
            set
            {
                m_failRulesCount = value;
            }
        }

        private int ErrorRulesCount
        {
            get
            {
                return m_errorRulesCount;
            }
            set
            {
                m_errorRulesCount = value;
            }
        }

        private int IgnoreRuleCount
        {
            get
            {
                return m_ignoreRulesCount;
            }
            set
            {
                m_ignoreRulesCount = value;
            }
        }
        #endregion

        /// <summary>
        /// Loads a small icon into seven of the PictureEdit boxes: low, medium, high, error,
        /// ignore, fail and pass. The pass box takes Icons.Background.
        /// </summary>
        public void SetIconts()
        {
            this.pbLow.EditValue = Icons.Low.Small();
            this.pbMedium.EditValue = Icons.Medium.Small();
            this.pbHigh.EditValue = Icons.High.Small();
            this.pbError.EditValue = Icons.Error.Small();
            this.pbIgnore.EditValue = Icons.Ignore.Small();
            this.pbFail.EditValue = Icons.Fail.Small();
            this.pbPass.EditValue = Icons.Background.Small();
        }

        #region Methods

        /// <summary>
        /// Fills the whole view from the stored resultset in a fixed order: theme colour, processed
        /// categories and object types, failed category count, status percentages and their pie
        /// chart, severity percentages and their chart, category group controls, static labels,
        /// category then type statistics, static result labels, and finally alignment.
        /// </summary>
        private void DataBind()
        {
            // With a null resultset nothing is bound; this is the case for the parameterless
            // constructor.
            if (SummaryResultset == null)
            {
                return;
            }

            else
            {
                // Exact, case-sensitive string match against the theme name held in the controller
                // options. Any other name, including a different letter case, selects Black.
                if (dc.Options.Theme == "Visual Studio 2013 Dark")
                {
                    pieTextColor = Color.Beige;
                }
                else
                {
                    pieTextColor = Color.Black;
                }

                ShowSummary();

                // The processed categories and object types are gathered before the failed
                // category count and the statistics steps further down.
                ReturnProcessedCategores();
                ReturnProcessedObjectTypes();

                ReturnFailedCategoryCount();

                // Each percent getter also fills its count field the first time it is called. By
                // the time ResultPieChart runs, the pass, fail, error and ignore count fields hold
                // their totals.
                lblPassResult.Text = GetPassValuePercent() + "%";
                lblFailResult.Text = GetFailValuePercent() + "%";
                lblErrorResult.Text = GetErrorValuePercent() + "%";
                lblIgnoreResult.Text = GetIgnoreValuePercent() + "%";

                ResultPieChart();

                // The high, medium and low labels are set before ViolationBySeverityPieChart runs,
                // in the same pattern as the status block above.
                lblHighResult.Text = GetHighViolationPercent() + "%";
                lblMediumResult.Text = GetMediumViolationPercent() + "%";
                lblLowResult.Text = GetLowViolationPercent() + "%";

                ViolationBySeverityPieChart();

                DynamicalyAddingControlsInCategoryGroup();

                SetStaticLabels();

                // SetCategoryStatistics and the control builder run as a pair, first for
                // "Category" and then for "Type". Each builder call receives eight groups: six
                // numbered groups followed by the total-percent and fail-percent groups for that
                // pass.
                SetCategoryStatistics("Category");
                // The order in this array is the column order handed to the builder:
                // layoutControlGroupMy1 to My6, then CatTotalPercent, then CatFailPercent.
                DynamicalyAddingControlsInCategoryStatistics(new LayoutControlGroup[]{layoutControlGroupMy1,
                layoutControlGroupMy2,
                layoutControlGroupMy3,
                layoutControlGroupMy4,
                layoutControlGroupMy5,
                layoutControlGroupMy6,
                layoutControlGroupMyCatTotalPercent,
                layoutControlGroupMyCatFailPercent});

                SetCategoryStatistics("Type");
                // The same layout as the category call, using groups My7 to My12 followed by
                // TypeTotalPercent and TypeFailPercent.
                DynamicalyAddingControlsInCategoryStatistics(new LayoutControlGroup[]{layoutControlGroupMy7,
                layoutControlGroupMy8,
                layoutControlGroupMy9,
                layoutControlGroupMy10,
                layoutControlGroupMy11,
                layoutControlGroupMy12,
                layoutControlGroupMyTypeTotalPercent,
                layoutControlGroupMyTypeFailPercent });

                SetStaticResultLabels();

                // Runs last, after every label and group above has been filled.
                AlighntPosition();

            }
        }

        private void ShowSummary()
        {
        }

        /// <summary>
        /// Counts Pass items if they are not counted yet, then divides by the resultset's Count().
        /// For example, 3 passes out of 8 items gives 3 / 8 * 100 = 37.5, returned as "37.5".
        /// </summary>
        private string GetPassValuePercent()
        {
            GetPassRulesCount();
            // Both operands are cast to double, so the division is not integer division. Without
            // the casts, 3 / 8 would be 0.
            double valuePercent = (double)PassRulesCount / (double)SummaryResultset.Count() * 100.0;
            // F1 keeps one decimal place and rounds, so 1 of 3 gives "33.3". The decimal separator
            // follows the current culture.
            return String.Format("{0:F1}", valuePercent);
        }

        /// <summary>
        /// Walks the whole resultset only while PassRulesCount is zero, so a second call does not
        /// double the count. If no item passed, the field stays zero and every call walks the list
        /// again, still ending with zero.
        /// </summary>
        private void GetPassRulesCount()
        {
            if (PassRulesCount == 0)
            {
                foreach (ResultsetItem rule in this.SummaryResultset)
                {
                    // Compares the text of EvalResult with "Pass" using exact, case-sensitive
                    // equality, so only a value whose ToString() is exactly "Pass" is counted.
                    if (rule.EvalResult.ToString().Equals("Pass"))
                    {
                        PassRulesCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the pass percent, using Fail items. For example, 2 failures in 8 items
        /// gives "25.0".
        /// </summary>
        private string GetFailValuePercent()
        {
            GetFailRulesCount();
            double valuePercent = (double)FailRulesCount / (double)SummaryResultset.Count() * 100.0;
            return String.Format("{0:F1}", valuePercent);
        }

        /// <summary>
        /// Counts items whose EvalResult text is exactly "Fail", and only while FailRulesCount is
        /// still zero, so repeated calls keep the first total.
        /// </summary>
        private void GetFailRulesCount()
        {
            if (FailRulesCount == 0)
            {
                foreach (ResultsetItem rule in this.SummaryResultset)
                {
                    if (rule.EvalResult.ToString().Equals("Fail"))
                    {
                        FailRulesCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the pass percent, using Error items. For example, 1 error in 8 items gives
        /// 12.5, shown as "12.5".
        /// </summary>
        private string GetErrorValuePercent()
        {
            GetErrorRulesCount();
            double valuePercent = (double)ErrorRulesCount / (double)SummaryResultset.Count() * 100.0;
            return String.Format("{0:F1}", valuePercent);
        }

        /// <summary>
        /// Counts items whose EvalResult text is exactly "Error", and only while ErrorRulesCount is
        /// zero.
        /// </summary>
        private void GetErrorRulesCount()
        {
            if (ErrorRulesCount == 0)
            {
                foreach (ResultsetItem rule in this.SummaryResultset)
                {
                    if (rule.EvalResult.ToString().Equals("Error"))
                    {
                        ErrorRulesCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the pass percent, using Ignore items. For example, 2 ignored in 8 items
        /// gives "25.0".
        /// </summary>
        private string GetIgnoreValuePercent()
        {
            GetIgnoreRulesCount();
            double valuePercent = (double)IgnoreRuleCount / (double)SummaryResultset.Count() * 100.0;
            return String.Format("{0:F1}", valuePercent);
        }

        /// <summary>
        /// Counts items whose EvalResult text is exactly "Ignore", and only while IgnoreRuleCount
        /// is zero.
        /// </summary>
        private void GetIgnoreRulesCount()
        {
            if (IgnoreRuleCount == 0)
            {
                foreach (ResultsetItem rule in this.SummaryResultset)
                {
                    if (rule.EvalResult.ToString().Equals("Ignore"))
                    {
                        IgnoreRuleCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Takes a count that is already in text form and turns it into a one-decimal percent of
        /// the resultset size. For example, "2" with 8 items gives 2 / 8 * 100 = "25.0".
        /// </summary>
        private string ReturnPercent(string valuePercent)
        {
            // double.Parse uses the current culture and throws FormatException on text that is not
            // a number.
            return String.Format("{0:F1}", ((double.Parse(valuePercent)) / (double)SummaryResultset.Count()) * 100.0);
        }

        /// <summary>
        /// Returns a new chart title on each call, so every chart gets its own instance rather than
        /// a shared one.
        /// </summary>
        private DevExpress.XtraCharts.ChartTitle ChartTitles(string titleText)
        {
            DevExpress.XtraCharts.ChartTitle chartTitle = new DevExpress.XtraCharts.ChartTitle();
            chartTitle.Text = titleText;
            // Near aligns the title text to the start of the chart's top edge, where Dock places
            // it.
            chartTitle.Alignment = System.Drawing.StringAlignment.Near;
            chartTitle.Dock = DevExpress.XtraCharts.ChartTitleDockStyle.Top;
            chartTitle.Visibility = DevExpress.Utils.DefaultBoolean.True;
            // Takes the text colour from lblBTotal, so the title follows whatever colour that
            // label has under the active theme.
            chartTitle.TextColor = this.lblBTotal.ForeColor;
            // A fixed 11.25-point bold Tahoma font, with a new Font created for each title.
            chartTitle.Font = new Font("Tahoma", 11.25F, FontStyle.Bold);
            return chartTitle;
        }
        #endregion
    }
}
