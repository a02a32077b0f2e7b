/*
 * Builds the statistics part of a result summary view by counting result items per category or per
 * object type and showing the counts as rows of labels in layout groups. SetCategoryStatistics
 * queues a header row and then one row per name into category_statistics, with each count kept as
 * a string. DynamicalyAddingControlsInCategoryStatistics turns each queued row into eight labels,
 * one per column group, and then empties the queue. It also records every row name in
 * alighnColumn, which AlighntPosition later reads to find the widest text, so AlighntPosition must
 * run after the rows are added.
 */
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Enforce.Engine.Services;
using SelsaRen.Manage.UI.Classes.Extensions;
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Manage.UI.Classes.Helpers;

namespace SelsaRen.Manage.UI.Forms
{
    public partial class ResultSummaryFormDevX : DevExpress.XtraEditors.XtraUserControl
    {
        //Dinamical controls adding for summary statistics
        private void DynamicalyAddingControlsInCategoryStatistics(params DevExpress.XtraLayout.LayoutControlGroup[] lc)
        {
            //Processing first or header
            bool FlagResultSummaryFormSetHeader = true;

            // Each queued row adds one label to each of the eight groups, so lc needs at least
            // eight entries or the indexing throws. Only the first row is bold, so the header must
            // be first in category_statistics; SetCategoryStatistics ensures this as long as the
            // list was empty when it started, which the Clear at the end of this method keeps
            // true.
            foreach (CategoryObjectTypeStatistics category in category_statistics)
            {
                //CategoryName
                DevExpress.XtraLayout.LayoutControlItem lci = lc[0].AddItem();
                lci.ControlAlignment = ContentAlignment.MiddleLeft;
                DevExpress.XtraEditors.LabelControl lbco = new DevExpress.XtraEditors.LabelControl();
                lbco.Text = category.Name;
                if (FlagResultSummaryFormSetHeader)
                {
                    lbco.Font = new Font(lbco.Font.FontFamily, lbco.Font.Size, System.Drawing.FontStyle.Bold);
                }
                // Row names, including the header's "Category" or object-type label, are gathered
                // here so AlighntPosition can size its columns to the longest one.
                alighnColumn.Add(category.Name);
                lci.Control = lbco;

                //Total
                DevExpress.XtraLayout.LayoutControlItem lci2 = lc[1].AddItem();
                lci2.ControlAlignment = ContentAlignment.MiddleCenter;
                DevExpress.XtraEditors.LabelControl lbco2 = new DevExpress.XtraEditors.LabelControl();
                // A cell equal to the header's own text is shown unchanged; any other value is
                // parsed and formatted with group separators, so "12345" shows as "12,345" in a
                // culture that uses commas. A value that is neither the header text nor an integer
                // makes int.Parse throw a FormatException.
                lbco2.Text = category.Total == "Total" ? category.Total : int.Parse(category.Total).ToString("N0");
                if (FlagResultSummaryFormSetHeader)
                {
                    lbco2.Font = new Font(lbco2.Font.FontFamily, lbco2.Font.Size, System.Drawing.FontStyle.Bold);
                }
                lci2.Control = lbco2;

                //Fail
                DevExpress.XtraLayout.LayoutControlItem lci3 = lc[2].AddItem();
                lci3.ControlAlignment = ContentAlignment.MiddleCenter;
                DevExpress.XtraEditors.LabelControl lbco3 = new DevExpress.XtraEditors.LabelControl();
                lbco3.Text = category.Fail == "Fail" ? category.Fail : int.Parse(category.Fail).ToString("N0");
                if (FlagResultSummaryFormSetHeader)
                {
                    lbco3.Font = new Font(lbco3.Font.FontFamily, lbco3.Font.Size, System.Drawing.FontStyle.Bold);
                }
                lci3.Control = lbco3;

                //Pass
                DevExpress.XtraLayout.LayoutControlItem lci4 = lc[3].AddItem();
                lci4.ControlAlignment = ContentAlignment.MiddleCenter;
                DevExpress.XtraEditors.LabelControl lbco4 = new DevExpress.XtraEditors.LabelControl();
                lbco4.Text = category.Pass == "Pass" ? category.Pass : int.Parse(category.Pass).ToString("N0");
                if (FlagResultSummaryFormSetHeader)
                {
                    lbco4.Font = new Font(lbco4.Font.FontFamily, lbco4.Font.Size, System.Drawing.FontStyle.Bold);
                }
                lci4.Control = lbco4;

                //Ignore
                DevExpress.XtraLayout.LayoutControlItem lci5 = lc[4].AddItem();
                lci5.ControlAlignment = ContentAlignment.MiddleCenter;
                DevExpress.XtraEditors.LabelControl lbco5 = new DevExpress.XtraEditors.LabelControl();
                lbco5.Text = category.Ignore == "Ignore" ? category.Ignore : int.Parse(category.Ignore).ToString("N0");
                if (FlagResultSummaryFormSetHeader)
                {
                    lbco5.Font = new Font(lbco5.Font.FontFamily, lbco5.Font.Size, System.Drawing.FontStyle.Bold);
                }
                lci5.Control = lbco5;

                //Error
                DevExpress.XtraLayout.LayoutControlItem lci6 = lc[5].AddItem();
                lci6.ControlAlignment = ContentAlignment.MiddleCenter;
                DevExpress.XtraEditors.LabelControl lbco6 = new DevExpress.XtraEditors.LabelControl();
                lbco6.Text = category.Error == "Error" ? category.Error : int.Parse(category.Error).ToString("N0");
                if (FlagResultSummaryFormSetHeader)
                {
                    lbco6.Font = new Font(lbco6.Font.FontFamily, lbco6.Font.Size, System.Drawing.FontStyle.Bold);
                }
                lci6.Control = lbco6;

                //TotalPercent
                DevExpress.XtraLayout.LayoutControlItem lci7 = lc[6].AddItem();
                lci7.ControlAlignment = ContentAlignment.MiddleCenter;
                DevExpress.XtraEditors.LabelControl lbco7 = new DevExpress.XtraEditors.LabelControl();
                // Percent cells are not parsed; data rows only get "%" appended, so "0.1" shows as
                // "0.1%".
                lbco7.Text = category.TotalPercent == "Total (%)" ? category.TotalPercent : category.TotalPercent + "%";
                if (FlagResultSummaryFormSetHeader)
                {
                    lbco7.Font = new Font(lbco7.Font.FontFamily, lbco7.Font.Size, System.Drawing.FontStyle.Bold);
                }
                lci7.Control = lbco7;

                //FailPercent
                DevExpress.XtraLayout.LayoutControlItem lci8 = lc[7].AddItem();
                lci8.ControlAlignment = ContentAlignment.MiddleCenter;
                DevExpress.XtraEditors.LabelControl lbco8 = new DevExpress.XtraEditors.LabelControl();
                lbco8.Text = category.FailPercent == "Fail (%)" ? category.FailPercent : category.FailPercent + "%";
                if (FlagResultSummaryFormSetHeader)
                {
                    lbco8.Font = new Font(lbco8.Font.FontFamily, lbco8.Font.Size, System.Drawing.FontStyle.Bold);
                }
                lci8.Control = lbco8;
                FlagResultSummaryFormSetHeader = false;
            }
            // Emptying the queue lets the next SetCategoryStatistics call start again with its
            // header as the first, bold row.
            category_statistics.Clear();
        }

        //Set Result labels
        private void SetStaticResultLabels()
        {
            // The total shown is the sum of the four outcome counts, for example 3 pass + 1 fail +
            // 2 error + 0 ignore gives "6".
            lblBTotal.Text = (PassRulesCount + FailRulesCount + ErrorRulesCount + IgnoreRuleCount).ToString("N0"); //Total
            lblBFail.Text = FailRulesCount.ToString("N0"); //Fail
            lblBPass.Text = PassRulesCount.ToString("N0"); //Pass
            lblBIgnore.Text = IgnoreRuleCount.ToString("N0");//Ignore
            lblBError.Text = ErrorRulesCount.ToString("N0");//Error
        }

        //Creating statatic for object type and Category
        private void SetCategoryStatistics(string name = "Category")
        {
            string obj_type = name;//name Category or object type

            CategoryObjectTypeStatistics header = new CategoryObjectTypeStatistics()
            {
                Name = obj_type,
                Fail = "Fail",
                Pass = "Pass",
                Ignore = "Ignore",
                Error = "Error",
                Total = "Total",
                TotalPercent = "Total (%)",
                FailPercent = "Fail (%)"
            };
            // The header row comes first and holds the column captions.
            // DynamicalyAddingControlsInCategoryStatistics checks for these exact strings to know
            // which cells to leave unparsed, so changing a caption here means changing the
            // matching check there.
            category_statistics.Add(header);
            // Only the exact default name "Category" selects grouping by category; any other name
            // groups by object type and becomes the header caption.
            if (header.Name == "Category")
            {
                ProcessCategories();
            }
            else
            {
                ProcessObjectTypes();
            }
        }

        private void ProcessCategories()
        {
            foreach (string category_name in processed_categories)
            {
                CategoryObjectTypeStatistics category_stats = new CategoryObjectTypeStatistics();
                category_stats.Name = category_name;
                category_stats.Fail = CategoriesStatisticsCounter(category_name, "Fail");
                category_stats.Pass = CategoriesStatisticsCounter(category_name, "Pass");
                category_stats.Ignore = CategoriesStatisticsCounter(category_name, "Ignore");
                category_stats.Error = CategoriesStatisticsCounter(category_name, "Error");
                category_stats.Total = (int.Parse(category_stats.Pass) + int.Parse(category_stats.Fail) + int.Parse(category_stats.Ignore) + int.Parse(category_stats.Error)).ToString();
                // When a non-zero count gives "0.0" from ReturnPercent, it is shown as "0.1"
                // instead, so a small but non-empty group never looks like zero percent. A count
                // of "0" keeps whatever ReturnPercent returns.
                category_stats.TotalPercent = category_stats.Total != "0" && ReturnPercent(category_stats.Total) == "0.0" ? "0.1" : ReturnPercent(category_stats.Total);
                category_stats.FailPercent = category_stats.Fail != "0" && ReturnPercent(category_stats.Fail) == "0.0" ? "0.1" : ReturnPercent(category_stats.Fail);
                category_statistics.Add(category_stats);
            }
        }

        /// <summary>
        /// Counts the items in SummaryResultset whose category name and result text both match
        /// exactly, and returns the count as a string. Each category scans the whole result set
        /// four times, once per outcome.
        /// </summary>
        private string CategoriesStatisticsCounter(string category, string results)
        {
            int Allocator = 0;
               foreach(ResultsetItem item in SummaryResultset)
               {
                // The result is matched by its ToString text, so the strings "Fail", "Pass",
                // "Ignore" and "Error" passed in must match the EvalResult value names exactly,
                // including case.
                if(category == item.Category.Name && item.EvalResult.ToString() == results)
                {
                    Allocator ++;
                }
               }

            return Allocator.ToString();
        }

        private void ProcessObjectTypes()
        {
            foreach (string objectType_name in processed_object_types)
            {
                CategoryObjectTypeStatistics category_stats = new CategoryObjectTypeStatistics();
                category_stats.Name = objectType_name;
                category_stats.Fail = ObjectTypeStatisticsCounter(objectType_name, "Fail");
                category_stats.Pass = ObjectTypeStatisticsCounter(objectType_name, "Pass");
                category_stats.Ignore = ObjectTypeStatisticsCounter(objectType_name, "Ignore");
                category_stats.Error = ObjectTypeStatisticsCounter(objectType_name, "Error");
                category_stats.Total = (int.Parse(category_stats.Pass) + int.Parse(category_stats.Fail) + int.Parse(category_stats.Ignore) + int.Parse(category_stats.Error)).ToString();
                // Uses the same rule as the category rows: a non-zero count whose ReturnPercent
                // string is "0.0" is raised to "0.1".
                category_stats.TotalPercent = category_stats.Total != "0" && ReturnPercent(category_stats.Total) == "0.0" ? "0.1" : ReturnPercent(category_stats.Total);
                category_stats.FailPercent = category_stats.Fail != "0" && ReturnPercent(category_stats.Fail) == "0.0" ? "0.1" : ReturnPercent(category_stats.Fail);
                category_statistics.Add(category_stats);
            }
        }

        /// <summary>
        /// Works the same way as CategoriesStatisticsCounter but matches on the item's object type
        /// name instead of its category name.
        /// </summary>
        private string ObjectTypeStatisticsCounter(string objectType, string results)
        {
            int Allocator = 0;
            foreach (ResultsetItem item in SummaryResultset)
            {
                if (objectType == item.ObjectType.Name && item.EvalResult.ToString() == results)
                {
                    Allocator++;
                }
            }
            return Allocator.ToString();
        }
        //Based on equal text size aligned all result statistics labels
        private void AlighntPosition()
        {
            // Picks the longest collected name; if two names are the same length, the first one
            // collected is kept because the ordering is stable.
            string MaxItem = alighnColumn.OrderByDescending(s => s.Length).FirstOrDefault();

            // The label holds the longest name but its content is hidden, so it takes up width in
            // the layout without being shown. This makes the group at least as wide as its widest
            // row.
            DevExpress.XtraLayout.LayoutControlItem lci = layoutControlGroupMy1.AddItem();
            lci.ControlAlignment = ContentAlignment.MiddleLeft;
            DevExpress.XtraEditors.LabelControl lbco = new DevExpress.XtraEditors.LabelControl();
            lbco.Text = MaxItem;
            lci.Control = lbco;
            lci.ContentVisible = false;

            // The same hidden placeholder is added to the second group so both columns reserve the
            // same width.
            DevExpress.XtraLayout.LayoutControlItem lci2 = layoutControlGroupMy7.AddItem();
            lci2.ControlAlignment = ContentAlignment.MiddleLeft;
            DevExpress.XtraEditors.LabelControl lbco2 = new DevExpress.XtraEditors.LabelControl();
            lbco2.Text = MaxItem;
            lci2.Control = lbco2;
            lci2.ContentVisible = false;

            // Horizontal scrolling is turned on only when lblDuration has been pushed past x =
            // 620, for example because a long name widened the columns.
            layoutWrapper3.AutoScroll = lblDuration.Location.X > 620; //right horizotal scroll if needed

        }

        private void chkShowFuture_CheckedChanged(object sender, EventArgs e)
        {

        }

        //Cancel button
        private void btnCancel_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Disposes the designer components container only on an explicit dispose, then lets the
        /// base control release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
