/*
 * Fills the result summary view: three pie charts (results, violations by severity, violations by
 * category) and the run's header labels. The data comes from SummaryResultset, dc and the pass,
 * fail, error and ignore counters. Slice values are percentages, formatted to one decimal place
 * and parsed back. When a chart has nothing to plot, it shows an empty-chart message and hides its
 * title and its legend layout items. The category chart reads processed_categories_count, so
 * ReturnProcessedCategores and then ReturnFailedCategoryCount must run before
 * DynamicalyAddingControlsInCategoryGroup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Enforce.Engine;
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Helpers;
using SelsaRen.Manage.UI.Properties;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using InsertType = DevExpress.XtraLayout.Utils.InsertType;
using LayoutVisibility = DevExpress.XtraLayout.Utils.LayoutVisibility;

namespace SelsaRen.Manage.UI.Forms
{
	public partial class ResultSummaryFormDevX : XtraUserControl
	{
		/// <summary>
		/// Builds the overall results pie. Each outcome with a nonzero count adds one point and one
		/// palette colour, in the same order, so the nth colour always matches the nth point.
		/// Outcomes with a zero count add neither.
		/// </summary>
		private void ResultPieChart()
		{
			axPieChartResult.Series.Clear();
			ChartTitle chartTitle = ChartTitles("Results");
			Series series = new Series("Resultset", ViewType.Pie);
			series.ToolTipPointPattern = "{A}: {V}%";
			Palette palette = new Palette("MyPalette");
			((PieSeriesLabel)series.Label).Position = PieSeriesLabelPosition.TwoColumns;
			series.Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
			// With all four counts zero, no points are added. The empty series and empty palette
			// are still attached below, so the chart shows its empty text.
			if (PassRulesCount + FailRulesCount + ErrorRulesCount + IgnoreRuleCount == 0)
			{
				EmptyChartText emptyChartText = axPieChartResult.EmptyChartText;
				emptyChartText.Text = "There is no relevant data to represent in results chart";
				emptyChartText.TextColor = lblBTotal.ForeColor;
				chartTitle.Visibility = DefaultBoolean.False;
				HideResultElementsVisibility();
			}
			else
			{
				if (PassRulesCount != 0)
				{
					// The percent string is parsed back into a double, so the slice value is
					// rounded to one decimal, e.g. 37.5 rather than 37.4999.
					series.Points.Add(new SeriesPoint("Pass", new double[1]
					{
						double.Parse(GetPassValuePercent())
					}));
					palette.Add(new PaletteEntry(Color.FromArgb(155, 187, 89)));
				}

				if (FailRulesCount != 0)
				{
					series.Points.Add(new SeriesPoint("Fail", new double[1]
					{
						double.Parse(GetFailValuePercent())
					}));
					palette.Add(new PaletteEntry(Color.FromArgb(192, 80, 77)));
				}

				if (ErrorRulesCount != 0)
				{
					series.Points.Add(new SeriesPoint("Error", new double[1]
					{
						double.Parse(GetErrorValuePercent())
					}));
					palette.Add(new PaletteEntry(Color.FromArgb(217, 150, 148)));
				}

				if (IgnoreRuleCount != 0)
				{
					series.Points.Add(new SeriesPoint("Ignore", new double[1]
					{
						double.Parse(GetIgnoreValuePercent())
					}));
					palette.Add(new PaletteEntry(Color.FromArgb(127, 127, 127)));
				}
			}

			// The palette is registered and selected before the series is added, so the points
			// draw in the colours pushed above.
			axPieChartResult.PaletteRepository.Add("MyPalette", palette);
			axPieChartResult.PaletteName = "MyPalette";
			axPieChartResult.Series.Add(series);
			axPieChartResult.Titles.AddRange(new ChartTitle[1]
			{
				chartTitle
			});
		}

		/// <summary>
		/// Hides twelve layout items of the results area, used when the results chart is empty.
		/// </summary>
		private void HideResultElementsVisibility()
		{
            layoutControlItem8.Visibility = LayoutVisibility.Never;
            layoutControlItem10.Visibility = LayoutVisibility.Never;
            layoutControlItem12.Visibility = LayoutVisibility.Never;
            layoutControlItem13.Visibility = LayoutVisibility.Never;
            layoutControlItem9.Visibility = LayoutVisibility.Never;
            layoutControlItem11.Visibility = LayoutVisibility.Never;
            layoutControlItem14.Visibility = LayoutVisibility.Never;
            layoutControlItem15.Visibility = LayoutVisibility.Never;
            layoutControlItem16.Visibility = LayoutVisibility.Never;
            layoutControlItem17.Visibility = LayoutVisibility.Never;
            layoutControlItem18.Visibility = LayoutVisibility.Never;
            layoutControlItem19.Visibility = LayoutVisibility.Never;
        }

		/// <summary>
		/// Counts failed items of severity "Low" and stores the total in m_lowRulesCount. A nonzero
		/// value is returned without rescanning. If no item matches, the field stays 0 and every
		/// call scans the whole resultset again.
		/// </summary>
		private int GetLowViolationCount()
		{
			if (m_lowRulesCount == 0)
			{
				foreach (ResultsetItem item in SummaryResultset)
				{
					// Both tests are string comparisons: the severity's Name and the text of
					// EvalResult must match exactly.
					if (((ModelObject)item.Severity).Name == "Low" && item.EvalResult.ToString() == "Fail")
					{
						m_lowRulesCount++;
					}
				}
			}

			return m_lowRulesCount;
		}

		/// <summary>
		/// Low failures as a share of all failures, with one decimal, e.g. 3 low out of 8 failed
		/// rules gives "37.5". Callers must make sure FailRulesCount is nonzero.
		/// </summary>
		private string GetLowViolationPercent()
		{
			double percent = (double)GetLowViolationCount() / (double)FailRulesCount * 100.0;
			return $"{percent:F1}";
		}

		/// <summary>
		/// Gives count and share together, e.g. "3/37.5%".
		/// </summary>
		private string LowViolation()
		{
			return $"{GetLowViolationCount().ToString()}/{GetLowViolationPercent()}%";
		}

		/// <summary>
		/// Same caching scan as the low count, for severity "Medium"; a zero result is rescanned on
		/// each call.
		/// </summary>
		private int GetMediumViolationCount()
		{
			if (m_mediumRulesCount == 0)
			{
				foreach (ResultsetItem item in SummaryResultset)
				{
					if (((ModelObject)item.Severity).Name == "Medium" && item.EvalResult.ToString() == "Fail")
					{
						m_mediumRulesCount++;
					}
				}
			}

			return m_mediumRulesCount;
		}

		/// <summary>
		/// Medium failures as a percentage of FailRulesCount, one decimal.
		/// </summary>
		private string GetMediumViolationPercent()
		{
			double percent = (double)GetMediumViolationCount() / (double)FailRulesCount * 100.0;
			return $"{percent:F1}";
		}

		/// <summary>
		/// Same caching scan for severity "High".
		/// </summary>
		private int GetHighViolationCount()
		{
			if (m_highRulesCount == 0)
			{
				foreach (ResultsetItem item in SummaryResultset)
				{
					if (((ModelObject)item.Severity).Name == "High" && item.EvalResult.ToString() == "Fail")
					{
						m_highRulesCount++;
					}
				}
			}

			return m_highRulesCount;
		}

		/// <summary>
		/// High failures as a percentage of FailRulesCount, one decimal.
		/// </summary>
		private string GetHighViolationPercent()
		{
			double percent = (double)GetHighViolationCount() / (double)FailRulesCount * 100.0;
			return $"{percent:F1}";
		}

		/// <summary>
		/// Builds the severity pie from the high, medium and low counts. It uses its own palette
		/// name, so it does not share colours with the results chart.
		/// </summary>
		private void ViolationBySeverityPieChart()
		{
			axChartSeverity.Series.Clear();
			ChartTitle chartTitle = ChartTitles("Violations by severity");
			Series series = new Series("Resultset", ViewType.Pie);
			series.ToolTipPointPattern = "{A}: {V}%";
			Palette palette = new Palette("MyPalette1");
			((PieSeriesLabel)series.Label).Position = PieSeriesLabelPosition.TwoColumns;
			series.Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
			// This guard keeps the percent helpers from dividing by a zero FailRulesCount. It also
			// hides the severity legend rows when there are no failures.
			if (FailRulesCount <= 0)
			{
				EmptyChartText emptyChartText = axChartSeverity.EmptyChartText;
				emptyChartText.Text = "There is no relevant data to represent in violations by severity chart";
				emptyChartText.TextColor = lblBTotal.ForeColor;
				chartTitle.Visibility = DefaultBoolean.False;
				HideSeverityInfoVisibility();
			}
			else
			{
				// Points go in High, Medium, Low order, each with a matching colour. A severity
				// with no failures is left out along with its colour.
				if (GetHighViolationCount() != 0)
				{
					series.Points.Add(new SeriesPoint("High", new double[1]
					{
						double.Parse(GetHighViolationPercent())
					}));
					palette.Add(new PaletteEntry(Color.FromArgb(255, 70, 60)));
				}

				if (GetMediumViolationCount() != 0)
				{
					series.Points.Add(new SeriesPoint("Medium", new double[1]
					{
						double.Parse(GetMediumViolationPercent())
					}));
					palette.Add(new PaletteEntry(Color.FromArgb(254, 219, 77)));
				}

				if (GetLowViolationCount() != 0)
				{
					series.Points.Add(new SeriesPoint("Low", new double[1]
					{
						double.Parse(GetLowViolationPercent())
					}));
					palette.Add(new PaletteEntry(Color.FromArgb(63, 177, 232)));
				}
			}

			axChartSeverity.PaletteRepository.Add("MyPalette1", palette);
			axChartSeverity.PaletteName = "MyPalette1";
			axChartSeverity.Series.Add(series);
			axChartSeverity.Titles.AddRange(new ChartTitle[1]
			{
				chartTitle
			});
		}

		/// <summary>
		/// Hides the label, picture and result items for all three severities.
		/// </summary>
		private void HideSeverityInfoVisibility()
		{
            highControlItem.Visibility = LayoutVisibility.Never;
            mediumControlItem.Visibility = LayoutVisibility.Never;
            lowControlItem.Visibility = LayoutVisibility.Never;
            highPictureControlItem.Visibility = LayoutVisibility.Never;
            mediumPictureControlItem.Visibility = LayoutVisibility.Never;
            lowPictureControlItem.Visibility = LayoutVisibility.Never;
            lblHighResultControlItem.Visibility = LayoutVisibility.Never;
            lblMediumResultControlItem.Visibility = LayoutVisibility.Never;
            lblLowResultControlItem.Visibility = LayoutVisibility.Never;
        }

		/// <summary>
		/// Collects each distinct category name from the resultset into processed_categories, then
		/// sorts it. Names already in the list are skipped, so calling this again adds no
		/// duplicates.
		/// </summary>
		private void ReturnProcessedCategores()
		{
			foreach (ResultsetItem item in SummaryResultset)
			{
				if (!processed_categories.Contains(((ModelObject)item.Category).Name))
				{
					processed_categories.Add(((ModelObject)item.Category).Name);
				}
			}

			processed_categories.Sort();
		}

		/// <summary>
		/// Same as the category collection, for object type names in processed_object_types.
		/// </summary>
		private void ReturnProcessedObjectTypes()
		{
			foreach (ResultsetItem item in SummaryResultset)
			{
				if (!processed_object_types.Contains(item.ObjectType.Name))
				{
					processed_object_types.Add(item.ObjectType.Name);
				}
			}

			processed_object_types.Sort();
		}

		/// <summary>
		/// For each collected category, counts the failed items in the whole resultset. The pairs
		/// are appended to the shared processed_categories_count field, which is then sorted by
		/// name and returned. A category with no failures still gets an entry with value 0.
		/// </summary>
		private List<KeyValuePair<string, int>> ReturnFailedCategoryCount()
		{
			int failedCount = 0;
			foreach (string processed_category in processed_categories)
			{
				foreach (ResultsetItem item in SummaryResultset)
				{
					if (processed_category == ((ModelObject)item.Category).Name && item.EvalResult.ToString() == "Fail")
					{
						failedCount++;
					}
				}

				processed_categories_count.Add(new KeyValuePair<string, int>(processed_category, failedCount));
				// Resets the counter so each category starts its own tally.
				failedCount = 0;
			}

			processed_categories_count.Sort(Compare);
			return processed_categories_count;
		}

		/// <summary>
		/// Orders the pairs by category name only; the counts play no part.
		/// </summary>
		private static int Compare(KeyValuePair<string, int> a, KeyValuePair<string, int> b)
		{
			return a.Key.CompareTo(b.Key);
		}

		/// <summary>
		/// Gives a category's failures as a percentage of all failures, e.g. 2 of 8 gives "25.0".
		/// </summary>
		private string GetCategoryiolationPercent(int categoryCount)
		{
			double percent = (double)categoryCount / (double)FailRulesCount * 100.0;
			return $"{percent:F1}";
		}

		/// <summary>
		/// Builds the category pie. For each category with failures, it also adds one legend row to
		/// layoutControlGroup4: a colour swatch, the name, a spacer and the percent label.
		/// </summary>
		private void DynamicalyAddingControlsInCategoryGroup()
		{
			axChartCategory.Series.Clear();
			ChartTitle chartTitle = ChartTitles("Violations by category");
			Series series = new Series("Resultset", ViewType.Pie);
			series.ToolTipPointPattern = "{A}: {V}%";
			((PieSeriesLabel)series.Label).Position = PieSeriesLabelPosition.TwoColumns;
			series.Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
			// The swatch colours come from the chart's "AxChartPalette" entry in its palette
			// repository.
			Palette palette = axChartCategory.PaletteRepository["AxChartPalette"];
			int colorIndex = 0;
			LayoutControlGroup group = layoutControlGroup4;
			if (FailRulesCount > 0)
			{
				foreach (KeyValuePair<string, int> item in processed_categories_count)
				{
					// Categories with zero failures get no point and no row, and they don't use up
					// a colour index.
					if (item.Value != 0)
					{
						// The index cycles 0 to 9, so the eleventh category reuses the first
						// colour. The palette must hold at least ten entries.
						if (colorIndex == 10)
						{
							colorIndex = 0;
						}
						series.Points.Add(new SeriesPoint(item.Key, new double[1]
						{
							double.Parse(GetCategoryiolationPercent(item.Value))
						}));
						// The swatch's layout item is placed by the group itself. The name, spacer
						// and percent items are then each moved to the right of the item before
						// them, making one left-to-right row.
						LayoutControlItem pictureItem = group.AddItem();
						PictureEdit pictureEdit = new PictureEdit();
						pictureEdit.Cursor = Cursors.Default;
						pictureEdit.Properties.Appearance.BackColor = Color.Transparent;
						pictureEdit.Size = new Size(24, 20);
						pictureEdit.BorderStyle = BorderStyles.NoBorder;
						pictureEdit.StyleController = (IStyleController)SeverityLayoutWrapper;
						pictureEdit.Properties.NullText = " ";
						pictureEdit.Properties.SizeMode = PictureSizeMode.Clip;
						PaletteEntry paletteEntry = palette[colorIndex];
						pictureEdit.BackColor = paletteEntry.Color;
						pictureEdit.Properties.AllowFocused = false;
						// This second assignment overrides the 24x20 set above, within the minimum
						// and maximum of 24x20 set next.
						pictureEdit.Size = pbHigh.Size;
						pictureEdit.MaximumSize = new Size(24, 20);
						pictureEdit.MinimumSize = new Size(24, 20);
						pictureEdit.Properties.ContextMenuStrip = new ContextMenuStrip();
						pictureItem.Control = pictureEdit;
						LayoutControlItem nameItem = new LayoutControlItem(group);
						LabelControl nameLabel = new LabelControl();
						nameLabel.Text = item.Key;
						nameLabel.Padding = new Padding(4, 4, 2, 2);
						nameItem.Control = nameLabel;
						nameItem.Move(pictureItem, InsertType.Right);
						EmptySpaceItem emptySpace = new EmptySpaceItem(group);
						emptySpace.Move(nameItem, InsertType.Right);
						emptySpace.Name = "emptySpaceItem5";
						emptySpace.Size = new Size(59, 24);
						LayoutControlItem percentItem = new LayoutControlItem(group);
						LabelControl percentLabel = new LabelControl();
						percentLabel.Text = GetCategoryiolationPercent(item.Value) + "%";
						percentItem.Control = percentLabel;
						percentItem.Move(emptySpace, InsertType.Right);
						pictureItem.TextVisible = false;
						colorIndex++;
					}
				}
			}
			else
			{
				EmptyChartText emptyChartText = axChartCategory.EmptyChartText;
				emptyChartText.Text = "There is no relevant data to represent in violations by category chart";
				emptyChartText.TextColor = lblBTotal.ForeColor;
				chartTitle.Visibility = DefaultBoolean.False;
			}

			// The series is added in both branches. With no failures it has no points, so the
			// empty-chart text shows.
			axChartCategory.Series.Add(series);
			axChartCategory.Titles.AddRange(new ChartTitle[1]
			{
				chartTitle
			});
		}

		/// <summary>
		/// Fills the header labels from dc and SummaryResultset. Every database lookup uses the
		/// first selected database.
		/// </summary>
		private void SetStaticLabels()
		{
			lblServerResult.Text = "[" + dc.Server.Name + "]";
			lblDatabaseResult.Text = "[" + dc.Server.Databases.Selected[0].Name + "]";
			// Drops everything from the last '.', e.g. "Core.rules" gives "Core". A name without a
			// '.' is shown whole.
			string projectName = ((Project)dc.Project).ProjectName;
			int dotIndex = projectName.LastIndexOf('.');
			lblRulabseResult.Text = dotIndex >= 0 ? projectName.Substring(0, dotIndex) : projectName;
			// The run result for that database is written as text. The icon below is picked by
			// comparing that text with "Pass".
			lblResultScore.Text = SummaryResultset.GetRunResultByDatabase(dc.Server.Databases.Selected[0].Name, SummaryResultset.GetAllResults()).ToString();
			pbRulebasePF.EditValue = (lblResultScore.Text.Equals("Pass") ? IconsExtensions.Medium(Icons.Pass) : IconsExtensions.Medium(Icons.Fail));
			lblImpactScoreResult.Text = SummaryResultset.ImpactScore.ToString("N0");
			// Stays null when the resultset has no run info under this database's name. In that
			// case the abort branch below is skipped.
			DatabaseRunInfo runInfo = null;
			if (SummaryResultset.RunInfoNamed.ContainsKey(dc.Server.Databases.Selected[0].Name))
			{
				runInfo = (DatabaseRunInfo)SummaryResultset.RunInfoNamed[dc.Server.Databases.Selected[0].Name];
			}

			lblRuleProcessedResult.Text = dc.ActiveRules.Count.ToString("N0");
			lblObjectProcessedResult.Text = ((Collection<ResultsetItem>)SummaryResultset).Count.ToString("N0");
			// The elapsed value is read as ticks, e.g. 25,000,000 ticks shows "2.5 seconds".
			lblDurationResult.Text = $"{TimeSpan.FromTicks((long)SummaryResultset.GetTimeElapsed()).TotalSeconds:f1} seconds";
			// An impact score above the configured fail threshold shows the attribution row. The
			// abort branch below can overwrite its text.
			if ((long)SummaryResultset.ImpactScore > dc.Options.FailThreshold.ConfigValue)
			{
				lblAttributionResult.Text = "Impact score is higher than " + dc.Options.FailThreshold.ConfigValue.ToString("N0");
                attributionControlItem.Visibility = LayoutVisibility.Always;
                attributionControlItemResult.Visibility = LayoutVisibility.Always;
			}

			// A suspended run overrides the result text with "Abort" and replaces the attribution
			// with the reason for stopping. The icon set above is left as it was.
			if (runInfo != null && ((RunInfoBase)runInfo).Suspended)
			{
				lblResultScore.Text = "Abort";
				lblAttribution.Text = "Abort reason";
                attributionControlItem.Visibility = LayoutVisibility.Always;
                attributionControlItemResult.Visibility = LayoutVisibility.Always;
				switch (((RunInfoBase)runInfo).SuspendReason)
				{
				case RunInfoBase.SuspendReasonTypes.Errors:
					lblAttributionResult.Text = string.Format(Properties.Resources.SuspendedReasonMaxErrorsReached, dc.Options.ErrorCount.ConfigValue);
					break;
				case RunInfoBase.SuspendReasonTypes.Violations:
					lblAttributionResult.Text = string.Format(Properties.Resources.SuspendedReasonMaxViolationsReached, dc.Options.ViolationCount.ConfigValue);
					break;
				// Impact and any unrecognised reason share the impact message.
				case RunInfoBase.SuspendReasonTypes.Impact:
				default:
					lblAttributionResult.Text = string.Format(Properties.Resources.SuspendedReasonMaxImpactReached, dc.Options.ImpactCount.ConfigValue);
					break;
				}
			}

			// Copied last, so this label also shows "Abort" for a suspended run.
			lblRulebasePF.Text = lblResultScore.Text;
		}
	}
}
