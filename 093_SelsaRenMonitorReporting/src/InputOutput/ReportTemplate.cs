/*
 * Builds the fixed page that every generated report starts from: an A4 portrait page with a header
 * showing the report name, an empty detail section that Generator fills, and a footer with page
 * numbers and the generating user. It also defines three report parameters and a style sheet with
 * named text-box styles. isDate decides whether the footer also shows the generation time.
 */
using System.ComponentModel;
using Telerik.Reporting.Drawing;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public class ReportTemplate : Telerik.Reporting.Report
    {
        private const int MinPercentToLabelInPieChart = 4;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        /// <summary>
        /// Named "detail" in InitializeComponent; Generator finds the section by that name.
        /// </summary>
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        private Telerik.Reporting.TextBox txtPageIOfN;
        private Telerik.Reporting.TextBox txtReport;
        private Telerik.Reporting.TextBox txtGeneratedBy;
        private Telerik.Reporting.Panel panel1;

        public ReportTemplate(bool isDate)
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent(isDate);
        }

        /// <summary>
        /// The reporting tool doesn't offer much control over pie chart's labels. Try and avoid labels really close to each other or too small. 
        /// </summary>
        public static string PieChartDataPointLabel(double value, double percent)
        {
            // A percentage of 4 or less, or NaN, gets no label.
            if (!(percent > MinPercentToLabelInPieChart))
                return "";

            // Allow for floating point error
            if (System.Math.Abs(System.Math.Truncate(value) - value) < 0.0001)
                return value.ToString();
            // Values within 0.0001 of a whole number print without a fixed decimal format, so 7
            // gives "7"; other values use "F", so 7.256 gives "7.26".
            return value.ToString("F");
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Telerik Reporting designer support - 
        /// do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(bool isDate)
        {
            Telerik.Reporting.CategoryScale categoryScale1 = new Telerik.Reporting.CategoryScale();
            Telerik.Reporting.CategoryScale categoryScale2 = new Telerik.Reporting.CategoryScale();
            Telerik.Reporting.CategoryScaleCrossAxisPosition categoryScaleCrossAxisPosition1 = new Telerik.Reporting.CategoryScaleCrossAxisPosition();
            Telerik.Reporting.NumericalScale numericalScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.NumericalScale numericalScale2 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.CategoryScale categoryScale3 = new Telerik.Reporting.CategoryScale();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.NumericalScale numericalScale3 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.ReportParameter reportParameter3 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule5 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule6 = new Telerik.Reporting.Drawing.StyleRule();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.txtReport = new Telerik.Reporting.TextBox();
            this.panel1 = new Telerik.Reporting.Panel();
            this.detail = new Telerik.Reporting.DetailSection();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.txtPageIOfN = new Telerik.Reporting.TextBox();
            this.txtGeneratedBy = new Telerik.Reporting.TextBox();

            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Mm((double)(22.174089431762695F));
            this.pageHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtReport,
            this.panel1});
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            this.pageHeaderSection1.Style.BackgroundColor = System.Drawing.Color.White;
            this.pageHeaderSection1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageHeaderSection1.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageHeaderSection1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.pageHeaderSection1.Style.Color = System.Drawing.Color.Gray;
            this.pageHeaderSection1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(15D);
            this.pageHeaderSection1.Style.LineColor = System.Drawing.Color.Black;
            this.pageHeaderSection1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(0D);
            // 
            // txtReport
            //
            this.txtReport.CanShrink = true;
            this.txtReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.0000789165496826D), Telerik.Reporting.Drawing.Unit.Inch(0.40000000596046448D));
            this.txtReport.Name = "txtReport";
            this.txtReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.2675988674163818D), Telerik.Reporting.Drawing.Unit.Inch(0.42083337903022766D));
            this.txtReport.Style.Font.Bold = true;
            this.txtReport.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtReport.Value = "= Parameters.ReportName.Value";

            // 
            // panel1
            // 
            this.panel1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0.0010012307902798057D), Telerik.Reporting.Drawing.Unit.Mm(20.851173400878906D));
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(159.19697570800781D), Telerik.Reporting.Drawing.Unit.Mm(1.3229166269302368D));
            this.panel1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.panel1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(1D);

            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(8.0500001907348633D);
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.94999998807907105D);
            this.pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtPageIOfN,
            this.txtGeneratedBy});
            this.pageFooterSection1.Name = "pageFooterSection1";
            this.pageFooterSection1.Style.BackgroundColor = System.Drawing.Color.White;
            this.pageFooterSection1.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageFooterSection1.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageFooterSection1.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageFooterSection1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;

            // 
            // txtPageIOfN
            // 
            this.txtPageIOfN.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.5D), Telerik.Reporting.Drawing.Unit.Inch(0.051999408751726151D));
            this.txtPageIOfN.Multiline = false;

            this.txtPageIOfN.Name = "txtPageIOfN";
            this.txtPageIOfN.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.7677168846130371D), Telerik.Reporting.Drawing.Unit.Inch(0.200000017881393D));
            this.txtPageIOfN.Style.Color = System.Drawing.Color.Gray;
            this.txtPageIOfN.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.txtPageIOfN.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtPageIOfN.TextWrap = false;

            this.txtPageIOfN.Value = "=\'Page \' + PageNumber + \' of \' + PageCount";
            // 
            // txtGeneratedBy
            // 
            this.txtGeneratedBy.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(1.8000000715255737D), Telerik.Reporting.Drawing.Unit.Inch(0.25207838416099548D));
            this.txtGeneratedBy.Multiline = false;

            this.txtGeneratedBy.Name = "txtGeneratedBy";
            this.txtGeneratedBy.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(4.4676375389099121D), Telerik.Reporting.Drawing.Unit.Inch(0.19992117583751679D));
            this.txtGeneratedBy.Style.Color = System.Drawing.Color.Gray;
            this.txtGeneratedBy.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.txtGeneratedBy.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtGeneratedBy.TextWrap = false;
            if (isDate)
            {
                this.txtGeneratedBy.Value = "=\'Generated by \' + Parameters.MachineUser.Value + \' on \'+ Parameters.GeneratedOn.Value";
            }
            else
            {
                this.txtGeneratedBy.Value = "=\'Generated by \' + Parameters.MachineUser.Value";
            }
            // 
            // Report1
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderSection1,
            this.detail,
            this.pageFooterSection1});
            this.Name = "Report1";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;

            //
            // Define report parameters.
            //
            reportParameter1.AllowBlank = false;
            reportParameter1.Name = "ReportName";
            reportParameter1.Value = "ReportName";
            
            reportParameter2.AllowBlank = false;
            reportParameter2.Name = "MachineUser";
            reportParameter2.Value = "MachineUser";

            reportParameter3.AllowBlank = false;
            reportParameter3.Name = "GeneratedOn";
            reportParameter3.Value = "GeneratedOn";

            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            this.ReportParameters.Add(reportParameter3);

            this.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.Style.Color = System.Drawing.Color.Black;
            this.Style.Font.Name = "Segoe UI";

            // 
            // styleRule1
            // 
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.TextBox), "TableHeaderCell")});
            styleRule1.Style.BackgroundColor = System.Drawing.Color.FromArgb(46, 115, 180);
            styleRule1.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            styleRule1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            styleRule1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.30000001192092896D);
            styleRule1.Style.Color = System.Drawing.Color.White;
            styleRule1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(2D);
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(2D);
            styleRule1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(2D);
            styleRule1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;

            // 
            // styleRule2
            // 
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.TextBox), "TableNormalCell")});
            styleRule2.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule2.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            styleRule2.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            styleRule2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.30000001192092896D);
            styleRule2.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(2D);
            styleRule2.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(2D);
            styleRule2.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(2D);
            styleRule2.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(2D);
            styleRule2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // styleRule3
            // 
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Table))});
            styleRule3.Style.BorderColor.Default = System.Drawing.Color.FromArgb(46, 115, 180);
            styleRule3.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            styleRule3.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.4000000059604645D);
            styleRule3.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            styleRule3.Style.LineColor = System.Drawing.Color.Black;
            styleRule3.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            styleRule3.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Inch(0D);
            // 
            // styleRule4
            // 
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.TextBox), "BigTitle")});
            styleRule4.Style.Color = System.Drawing.Color.FromArgb(46, 115, 180);
            styleRule4.Style.Font.Name = "Calibri Light";
            styleRule4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(16D);
            // 
            // styleRule5
            //  
            styleRule5.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.TextBox), "MediumTitle")});
            styleRule5.Style.Color = System.Drawing.Color.FromArgb(46, 115, 180);
            styleRule5.Style.Font.Name = "Calibri Light";
            styleRule5.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(13D);
            // 
            // styleRule6
            // 
            styleRule6.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.TextBox), "SmallTitle")});
            styleRule6.Style.Color = System.Drawing.Color.FromArgb(46, 115, 180);

            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3,
            styleRule4,
            styleRule5,
            styleRule6});
            this.UnitOfMeasure = Telerik.Reporting.Drawing.UnitType.Mm;
            this.Width = Telerik.Reporting.Drawing.Unit.Inch(6.2677164077758789D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
