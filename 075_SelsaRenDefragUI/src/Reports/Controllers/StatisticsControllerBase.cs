/*
 * Loads a statistics model for one SQL object, shows it in a WinForms control, and turns it into a
 * DevExpress report for printing or export. RefreshDataAsync stores the model built by the
 * subclass's CreateModelAsync. CreateStatisticsControl and CreateReport both read that stored
 * Model, so a refresh has to run first or they receive the default value. CreateReport applies
 * per-format band visibility, margins and paper settings, chosen by the shared
 * StatisticsController.ChooseReport value and by Program.Services.Settings. GetTimeRangeAsync and
 * GroupByDateTime are query helpers for subclasses: the first clamps a requested range to the span
 * the data covers, and the second buckets rows by client-local time.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Drawing.Printing;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.Annotations;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Reports.Controls;
using SelsaRen.Defrag.UI.Reports.Models;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Controls.SQLObjectControls;


namespace SelsaRen.Defrag.UI.Reports.Controllers
{
	/// <summary>
	/// TModel is the data handed both to the on-screen control (through ISupportsModel) and to the
	/// report's DataSource. The new() constraints let the base class build both the control and the
	/// report itself.
	/// </summary>
	internal abstract class StatisticsControllerBase<TModel, TStatisticsControl, TReport> : IStatisticsController
		where TStatisticsControl : Control, ISupportsModel<TModel>, new()
		where TReport : XtraReport, new()
	{
		protected readonly SqlObjectInfo ObjectInfo;
		protected readonly IDataContextFactory DataContextFactory;
		protected abstract Task<TModel> CreateModelAsync(DateTimeOffsetRange range, CancellationToken cancellationToken);
		protected TModel Model { get; private set; }

		protected StatisticsControllerBase([NotNull] SqlObjectInfo objectInfo)
		{
			// The object info is read later by CreateReport, for the container type parameter and
			// the Index check, so a null here is rejected at construction.
			if (objectInfo == null)
			{
				throw new ArgumentNullException(nameof(objectInfo));
			}

			ObjectInfo = objectInfo;

			// The factory is only taken from Program.Services at run time. In designer mode
			// DataContextFactory stays null, so subclasses must not rely on it there.
			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				DataContextFactory = Program.Services.DataContextFactory;
			}
		}

		public async Task RefreshDataAsync(DateTimeOffsetRange range, CancellationToken cancellationToken)
		{
			// Overwrites the previous model. Controls and reports created earlier keep whatever
			// they were given.
			Model = await CreateModelAsync(range, cancellationToken);
		}

		public Control CreateStatisticsControl()
		{
			var control = new TStatisticsControl();
			// Gives the control the current Model at creation time, so a later refresh does not
			// update this control.
			control.Model = Model;

			return control;
		}

		protected virtual TReport CreateReport(ExportFormat? format = null)
		{
			// The model is wrapped in a one-element array so the report has a single data row.
			// RequestParameters is false so no parameter prompt appears before printing or export.
			var report = new TReport
			{
				DataSource = new[] { Model },
				RequestParameters = false,
			};
			// Only report types that declare a containerType parameter get it filled; the others
			// skip this step.
			var parameter = report.Parameters["containerType"];
			if (parameter != null)
			{
				parameter.Value = ObjectInfo.Type.ToDisplayString();
			}
            // Settings are read once and shared by all three export branches.
            var setting = Program.Services.Settings;
			double dpiConvert = 0;
			

			// Margins and custom page sizes below are multiplied into hundredths of an inch, so
			// the report unit must match before they are assigned.
			report.ReportUnit = ReportUnit.HundredthsOfAnInch;
			// When format is null, as on the print paths, no export settings apply. Only the
			// ChooseReport 4 and 6 adjustments after the switch take effect then.
			if (format.HasValue)
			{
				switch (format)
				{
					case ExportFormat.Pdf:
						// With ChooseReport 5, the loop walks the report reached through the
						// Detail band and shows or hides the four top-10 chart and grid bands by
						// name, each from its own Pdf setting.
						if (StatisticsController.ChooseReport == 5)
						{
							foreach (Band band in report.Bands["Detail"].Report)
							{
								if (band.Name == "Dr_chrClustered")
								{
									band.Visible = setting.PdfTop10Clustered;
								}
								if (band.Name == "Dr_chrNonClustered")
								{
									band.Visible = setting.PdfTop10Nonclustered;
								}
								if (band.Name == "Dr_TableClustered")
								{
									band.Visible = setting.PdfTop10ClusteredGrid;
								}
								if (band.Name == "Dr_TableNonClustered")
								{
									band.Visible = setting.PdfTop10NonclusteredGrid;
								}
							}
						}
						// With ChooseReport 4, the five comparison, density, fragment and ratio
						// sub-bands and the separate DetailReportGrid band are each driven by a
						// Pdf setting. The Index and table rule after the switch can still hide
						// some of them.
						if (StatisticsController.ChooseReport == 4)
						{
							foreach (SubBand band in report.Bands["Detail"].SubBands)
							{
								if (band.Name == "SubBandFragmentationComparison")
								{
									band.Visible = setting.PdfTotalFragmentation;
								}
								if (band.Name == "SubBandSizeComparison")
								{
									band.Visible = setting.PdfTotalSpaceUsage;
								}
								if (band.Name == "SubBandPageDensity")
								{
									band.Visible = setting.PdfIndexPageDensity;
								}
								if (band.Name == "SubBandIndexFragments")
								{
									band.Visible = setting.PdfIndexFragments;
								}
								if (band.Name == "SubBandSizeRatio")
								{
									band.Visible = setting.PdfIndexSizeRatio;
								}
							}
							report.Bands["DetailReportGrid"].Visible = setting.PdfIndexDataGrid;
						}
						// ChooseReport values below 4 use only the two total sub-bands, matched
						// with else-if because one band has only one name.
						if (StatisticsController.ChooseReport < 4)
						{
							foreach (SubBand band in report.Bands["Detail"].SubBands)
							{
								if (band.Name == "BandTotalFragmentation")
								{
									band.Visible = setting.PdfTotalFragmentation;
								}
								else if (band.Name == "BandTotalSpaceUsage")
								{
									band.Visible = setting.PdfTotalSpaceUsage;
								}
							}
						}
						// The unit factor scales every margin and custom page size. For example, a
						// 2 cm margin gives 2 × 39 = 78 hundredths of an inch.
						dpiConvert = ConvertUnitToHundredsOfInch(setting.PdfSizeUnit);
						report.Margins.Top = Convert.ToInt32(setting.PdfMarginTop * dpiConvert);
						report.Margins.Bottom = Convert.ToInt32(setting.PdfMarginBottom * dpiConvert);
						report.Margins.Left = Convert.ToInt32(setting.PdfMarginLeft * dpiConvert);
						report.Margins.Right = Convert.ToInt32(setting.PdfMarginRight * dpiConvert); 
						// Landscape is true only for the Landscape orientation; any other value
						// gives portrait.
						report.Landscape =
							setting.PdfPageOrientation == PageOrientation.Landscape ? true : false;
						// Page height and width from settings are used only for Custom paper. A
						// standard paper kind takes its size from the kind itself.
						if (setting.PdfPaperKind == PaperKind.Custom)
						{
							report.PaperKind = PaperKind.Custom;
							report.PageHeight = Convert.ToInt32(setting.PdfHeight * dpiConvert);
							report.PageWidth = Convert.ToInt32(setting.PdfWidth * dpiConvert);
						}
						else
						{
							report.PaperKind = setting.PdfPaperKind;
						}
						break;
					// Same steps as the Pdf branch, but every visibility, margin, unit and paper
					// value comes from the Html settings.
					case ExportFormat.Html:
						{
							if (StatisticsController.ChooseReport == 5)
							{
								foreach (Band band in report.Bands["Detail"].Report)
								{
									if (band.Name == "Dr_chrClustered")
									{
										band.Visible = setting.HtmlTop10Clustered;
									}
									if (band.Name == "Dr_chrNonClustered")
									{
										band.Visible = setting.HtmlTop10Nonclustered;
									}
									if (band.Name == "Dr_TableClustered")
									{
										band.Visible = setting.HtmlTop10ClusteredGrid;
									}
									if (band.Name == "Dr_TableNonClustered")
									{
										band.Visible = setting.HtmlTop10NonclusteredGrid;
									}
								}
							}
							if (StatisticsController.ChooseReport == 4)
							{
								foreach (SubBand band in report.Bands["Detail"].SubBands)
								{
									if (band.Name == "SubBandFragmentationComparison")
									{
										band.Visible = setting.HtmlTotalFragmentation;
									}
									if (band.Name == "SubBandSizeComparison")
									{
										band.Visible = setting.HtmlTotalSpaceUsage;
									}
									if (band.Name == "SubBandPageDensity")
									{
										band.Visible = setting.HtmlIndexPageDensity;
									}
									if (band.Name == "SubBandIndexFragments")
									{
										band.Visible = setting.HtmlIndexFragments;
									}
									if (band.Name == "SubBandSizeRatio")
									{
										band.Visible = setting.HtmlIndexSizeRatio;
									}
								}
								report.Bands["DetailReportGrid"].Visible = setting.HtmlIndexDataGrid;
							}
							if (StatisticsController.ChooseReport < 4)
							{
								foreach (SubBand band in report.Bands["Detail"].SubBands)
								{
									if (band.Name == "BandTotalFragmentation")
									{
										band.Visible = setting.HtmlTotalFragmentation;
									}
									else if (band.Name == "BandTotalSpaceUsage")
									{
										band.Visible = setting.HtmlTotalSpaceUsage;
									}
								}
							}
							dpiConvert = ConvertUnitToHundredsOfInch(setting.HtmlSizeUnit);
							report.Margins.Top = Convert.ToInt32(setting.HtmlMarginTop * dpiConvert);
							report.Margins.Bottom = Convert.ToInt32(setting.HtmlMarginBottom * dpiConvert);
							report.Margins.Left = Convert.ToInt32(setting.HtmlMarginLeft * dpiConvert);
							report.Margins.Right = Convert.ToInt32(setting.HtmlMarginRight * dpiConvert);

							report.Landscape =
								setting.HtmlPageOrientation == PageOrientation.Landscape ? true : false;
							if (setting.HtmlPaperKind == PaperKind.Custom)
							{
								report.PaperKind = PaperKind.Custom;
								report.PageHeight = Convert.ToInt32(setting.HtmlHeight * dpiConvert);
								report.PageWidth = Convert.ToInt32(setting.HtmlWidth * dpiConvert);
							}
							else
							{
								report.PaperKind = setting.HtmlPaperKind;
							}
							break;
						}
					// Same steps again, taken from the Image settings.
					case ExportFormat.Image:
						{
							if (StatisticsController.ChooseReport == 5)
							{
								foreach (Band band in report.Bands["Detail"].Report)
								{
									if (band.Name == "Dr_chrClustered")
									{
										band.Visible = setting.ImageTop10Clustered;
									}
									if (band.Name == "Dr_chrNonClustered")
									{
										band.Visible = setting.ImageTop10Nonclustered;
									}
									if (band.Name == "Dr_TableClustered")
									{
										band.Visible = setting.ImageTop10ClusteredGrid;
									}
									if (band.Name == "Dr_TableNonClustered")
									{
										band.Visible = setting.ImageTop10NonclusteredGrid;
									}
								}
							}
							if (StatisticsController.ChooseReport == 4)
							{
								foreach (SubBand band in report.Bands["Detail"].SubBands)
								{
									if (band.Name == "SubBandFragmentationComparison")
									{
										band.Visible = setting.ImageTotalFragmentation;
									}
									if (band.Name == "SubBandSizeComparison")
									{
										band.Visible = setting.ImageTotalSpaceUsage;
									}
									if (band.Name == "SubBandPageDensity")
									{
										band.Visible = setting.ImageIndexPageDensity;
									}
									if (band.Name == "SubBandIndexFragments")
									{
										band.Visible = setting.ImageIndexFragments;
									}
									if (band.Name == "SubBandSizeRatio")
									{
										band.Visible = setting.ImageIndexSizeRatio;
									}
								}
								report.Bands["DetailReportGrid"].Visible = setting.ImageIndexDataGrid;
							}
							if (StatisticsController.ChooseReport < 4)
							{
								foreach (SubBand band in report.Bands["Detail"].SubBands)
								{
									if (band.Name == "BandTotalFragmentation")
									{
										band.Visible = setting.ImageTotalFragmentation;
									}
									else if (band.Name == "BandTotalSpaceUsage")
									{
										band.Visible = setting.ImageTotalSpaceUsage;
									}
								}
							}
							dpiConvert = ConvertUnitToHundredsOfInch(setting.ImageSizeUnit);
							report.Margins.Top = Convert.ToInt32(setting.ImageMarginTop * dpiConvert);
							report.Margins.Bottom = Convert.ToInt32(setting.ImageMarginBottom * dpiConvert);
							report.Margins.Left = Convert.ToInt32(setting.ImageMarginLeft * dpiConvert);
							report.Margins.Right = Convert.ToInt32(setting.ImageMarginRight * dpiConvert);
							report.Landscape =
								setting.ImagePageOrientation == PageOrientation.Landscape ? true : false;
							if (setting.ImagePaperKind == PaperKind.Custom)
							{
								report.PaperKind = PaperKind.Custom;
								report.PageHeight = Convert.ToInt32(setting.ImageHeight * dpiConvert);
								report.PageWidth = Convert.ToInt32(setting.ImageWidth * dpiConvert);
							}
							else
							{
								report.PaperKind = setting.ImagePaperKind;
							}
							break;
						}
				}
			}


			// if user selects Index then report has to remove unecessary fields related to Table
			if (StatisticsController.ChooseReport == 4)
			{
				// This block runs after the switch, so it overrides export settings. For an Index
				// object the size and fragmentation comparison sub-bands are hidden even if a
				// setting turned them on. For any other object type the page density and index
				// fragment sub-bands are hidden.
				foreach (SubBand band in report.Bands["Detail"].SubBands)
				{
					if (ObjectInfo.Type == SqlObjectType.Index)
					{
						if (band.Name == "SubBandSizeComparison" || band.Name == "SubBandFragmentationComparison")
						{
							band.Visible = false;
						}
					}
					else
					{
						if (band.Name == "SubBandPageDensity" || band.Name == "SubBandIndexFragments")
						{
							band.Visible = false;
						}
					}
				}
			}

			// ChooseReport 6 keeps exactly one of two detail reports. Html export keeps
			// DetailReportHtml, while printing and every other format keep DetailReport.
			if (StatisticsController.ChooseReport == 6)
			{
				if (format == ExportFormat.Html)
				{
					report.Bands["DetailReport"].Visible = false;
				}
				else
				{
					report.Bands["DetailReportHtml"].Visible = false;
				}
			}

			return report;
		}

		public void PrintReport()
		{
			// Prints with no format, so the report keeps its designed margins and paper. Only the
			// ChooseReport 4 and 6 adjustments are applied.
			var printTool = new ReportPrintTool(CreateReport());
			printTool.Print();
		}

		public bool? ShowReportPrintDialog(IWin32Window owner)
		{
			var report = CreateReport();

			// Returns the dialog's nullable result unchanged, so callers must handle null as well
			// as true and false.
			return report.ShowPrintDialog(owner);
		}

		public void ExportReport(ExportFormat format, IWin32Window parent)
		{
			// Passing the format makes CreateReport apply that format's settings before the Export
			// extension receives the report.
			var report = CreateReport(format);

			report.Export(format, parent);
		}

		protected async Task<DateTimeOffsetRange> GetTimeRangeAsync<T>(IQueryable<T> query, Expression<Func<T, DateTimeOffset>> dateTimeExpression, DateTimeOffsetRange userRange, CancellationToken cancellationToken)
		{
			// Grouping by the constant true puts every row in one group, so a single database
			// query returns the earliest and latest timestamps together.
			var range = (await query
				.GroupBy(x => true, dateTimeExpression)
				.Select(g => new
				{
					From = g.DefaultIfEmpty(DateTimeOffset.MaxValue).Min(),
					To = g.DefaultIfEmpty(DateTimeOffset.MinValue).Max()
				})
				.ToArrayAsync(cancellationToken))
				.Select(x => new DateTimeOffsetRange
				{
					From = x.From,
					To = x.To
				})
				.FirstOrDefault();

			// Intersects the user's range with the data's span by taking the later start and the
			// earlier end. For example, a user range of day 1 to day 10 over data from day 3 to
			// day 20 gives day 3 to day 10.
			var result = new DateTimeOffsetRange
			{
				From = userRange.From > range.From ? userRange.From : range.From,
				To = userRange.To < range.To ? userRange.To : range.To
			};
			return result;
		}

		protected IQueryable<IGrouping<DateTimeOffset, T>> GroupByDateTime<T>(IQueryable<T> query, Expression<Func<T, DateTimeOffset>> dateTimeExpression, DateTimeOffsetRange range)
		{
			// The selector must be a plain member access such as x => x.Time. Any other body
			// throws, because only the member name is reused on a new parameter.
			var me = dateTimeExpression.Body as MemberExpression;
			if (me == null)
			{
				throw new ArgumentException("Invalid expression", nameof(dateTimeExpression));
			}
			var entity = Expression.Parameter(typeof(T), "entity");
			var timestampExpression = Expression.Property(entity, me.Member.Name);

			// The client offset is read once, when the query is built, and embedded as a constant
			// in the SQL expression.
			var clientTimeZoneOffsetMinutes = DateTimeOffset.Now.Offset.TotalMinutes;

			// DateTimeField, convert to nullable
			Expression expression = Expression.Convert(timestampExpression, typeof(DateTimeOffset?));

			// Get the TimezoneOffset property
			var timezoneOffsetExpression = Expression.Call(typeof(DbFunctions), nameof(DbFunctions.GetTotalOffsetMinutes), null, expression);

			// Subtracts each row's own stored offset and then adds the client offset, so the
			// stored value becomes the client's local clock time. TruncateTime on that value then
			// gives the start of its local day.
			expression = Expression.Call(typeof(DbFunctions), nameof(DbFunctions.AddMinutes), null, Expression.Call(typeof(DbFunctions), nameof(DbFunctions.AddMinutes), null, expression, Expression.Convert(Expression.Negate(timezoneOffsetExpression), typeof(int?))), Expression.Constant((int)clientTimeZoneOffsetMinutes, typeof(int?)));
			var localTimeExpression = Expression.Convert(expression, typeof(DateTimeOffset));
			Expression expression2 = Expression.Call(typeof(DbFunctions), nameof(DbFunctions.TruncateTime), null, expression);

			// The range is compared against TimeSpan thresholds to pick the bucket size. Under 30
			// minutes gives per-minute buckets, under 1 hour gives 5-minute buckets, under 6 hours
			// gives 30-minute buckets, and under 1 day gives hourly buckets. Under 6 days gives
			// 12-hour buckets, and anything longer gives one bucket per day.
			if (range < TimeSpan.FromDays(1))
			{
				expression2 = Expression.Call(typeof(DbFunctions), nameof(DbFunctions.AddHours), null, expression2, Expression.Convert(Expression.Property(localTimeExpression, nameof(DateTimeOffset.Hour)), typeof(int?)));
				if (range < TimeSpan.FromMinutes(30))
				{
					expression2 = Expression.Call(typeof(DbFunctions), nameof(DbFunctions.AddMinutes), null, expression2, Expression.Convert(Expression.Property(localTimeExpression, nameof(DateTimeOffset.Minute)), typeof(int?)));
				}
				else if (range < TimeSpan.FromHours(1))
				{
					// Integer division rounds the minute down to a multiple of 5. For example, a
					// local time of 14:37 in a 45-minute range gives day + 14 h + (37 / 5) × 5 =
					// 14:35.
					expression2 = Expression.
						Call(typeof(DbFunctions), nameof(DbFunctions.AddMinutes), null, expression2, // to minutes
						Expression.Convert(Expression.Multiply(Expression.Divide(Expression.Property(localTimeExpression, nameof(DateTimeOffset.Minute)), Expression.Constant(5)), Expression.Constant(5)), typeof(int?)));
				}
				else if (range < TimeSpan.FromHours(6))
				{
					expression2 = Expression
						.Call(typeof(DbFunctions), nameof(DbFunctions.AddMinutes), null, expression2,
						Expression.Convert(Expression.Multiply(Expression.Divide(Expression.Property(localTimeExpression, nameof(DateTimeOffset.Minute)), Expression.Constant(30)), Expression.Constant(30)), typeof(int?)));  // to minutes
				}
			}
			else if (range < TimeSpan.FromDays(6))
			{
				// For example, a local time of 14:37 in a 3-day range gives hour 14 / 12 × 12 =
				// 12, so the bucket is that day at 12:00.
				expression2 = Expression.Call(typeof(DbFunctions), nameof(DbFunctions.AddHours), null, expression2, Expression.Convert(Expression.Multiply(Expression.Divide(Expression.Property(localTimeExpression, nameof(DateTimeOffset.Hour)), Expression.Constant(12)), Expression.Constant(12)), typeof(int?)));
			}
			// Converted back to non-nullable so the result fits the Func<T, DateTimeOffset> key
			// the grouping needs.
			expression2 = Expression.Convert(expression2, typeof(DateTimeOffset));

			// The lambda uses the new entity parameter that all the expressions above were built
			// on, so the caller's original parameter does not appear in the final query.
			var result = query.GroupBy(Expression.Lambda<Func<T, DateTimeOffset>>(expression2, entity));
			return result;
		}

		private double ConvertUnitToHundredsOfInch(ReportSizeUnits unit)
		{
			// Returns the factor that turns one unit into hundredths of an inch. Unknown units
			// return 0, so every margin and custom page size multiplied by it becomes 0.
			double convertTo1oThMm = 0;
			switch (unit)
			{
				case ReportSizeUnits.inch:
					convertTo1oThMm = 100;
					break;
				case ReportSizeUnits.ft:
					convertTo1oThMm = 1200;
					break;
				case ReportSizeUnits.cm:
					convertTo1oThMm = 39;
					break;
				case ReportSizeUnits.mm:
					convertTo1oThMm = 4;
					break;
				default:
					convertTo1oThMm = 0;
					break;
			}

			return (convertTo1oThMm);

		}
	}
}
