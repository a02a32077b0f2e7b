/*
 * Lets the user pick a date-time format from a drop-down list or type a custom one, and shows a
 * sample date rendered with it. A one-row grid bound to the shared currentDateTimeFormat object is
 * laid over the combo's text area, so both controls edit the same format string. LoadOptions fills
 * the list and the current value from an IDateFormat, SaveOptions writes the current value back,
 * and CheckCorrectness validates it. Every path that changes the combo from code detaches its
 * ValueChanged handler first, so those updates do not loop back or call SetDirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using System.Globalization;
using SelsaRen.Common.Extensions;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI.Controls
{
	public partial class AxDateFormat : AxUserControl
	{
		/// <summary>
		/// AvailableFormats fills the drop-down; CurrentFormat is read by LoadOptions and written
		/// by SaveOptions.
		/// </summary>
		public interface IDateFormat
		{
            string CurrentFormat
            {
                get;
                set;
            }

            string[] AvailableFormats
            {
                get;
            }
        }

        private int defaultWidth;

        protected override Size DefaultSize
        {
            get
            {
                // cmbDateFormats is still null while the base constructor asks for DefaultSize,
                // before InitializeComponent, so the base size is used then.
                return cmbDateFormats == null ? base.DefaultSize : new Size(defaultWidth, this.cmbDateFormats.PreferredHeight);
            }
        }

        /// <summary>
        /// Format class 
        /// </summary>
        private class FormatValues : IDateFormat
		{
            /// <summary>
            /// Captured once, when the class is first used, so every example shows the same moment
            /// instead of the current time.
            /// </summary>
            static System.DateTime dateTimeToFormat = System.DateTime.Now;

            /// <summary>
            /// Falls back to the default DateTime string when the pattern is rejected, so the
            /// Example property does not throw a FormatException.
            /// </summary>
            public static string GetFormattedDateTime(string format)
            {
                try
                {
                    return dateTimeToFormat.ToString(format);
                }
                catch (FormatException)
                { }
                return dateTimeToFormat.ToString();
            }

            /// <summary>
            /// A null or empty format counts as valid, because DateTime.ToString treats it as the
            /// general pattern.
            /// </summary>
            public static bool IsValidFormat(string format)
            {
                try
                {
                    dateTimeToFormat.ToString(format);
                    return true;
                }
                catch (FormatException)
                {
                    return false;
                }
            }

            // Array of available formats
            private string[] availableFormats =
				{
					"yyyyMMdd HH:mm:ss", 
					"yyyyMMdd HH:mm:ss.fff", 
					"yyyyMMdd",
					"yyyy-MM-dd HH:mm:ss", 
					"yyyy-MM-dd HH:mm:ss.fff", 
					"yyyy-MM-dd", 
					"MM/dd/yyyy HH:mm:ss",
					"MM/dd/yyyy HH:mm:ss.fff",
					"MM/dd/yyyy"
				};

			/// <summary>
			/// The default comes from the UI culture's long date pattern and need not be one of the
			/// listed formats.
			/// </summary>
			private String currentFormat = CultureInfo.CurrentUICulture.DateTimeFormat.LongDatePattern;

			public FormatValues()
			{
			}

            public string CurrentFormat
            {
                get { return currentFormat; }
                set { currentFormat = value; }
            }

            /// <summary>
            /// Returns array of available formats
            /// </summary>
            public String[] AvailableFormats
            {
                get { return availableFormats; }
            }
        }

		/// <summary>
		/// Row type for both controls: the combo shows Format, and the grid edits Format and shows
		/// Example, which is recomputed on each read.
		/// </summary>
		private class DateTimeFormat
		{
			private String fmt;
			public String Format
			{
				get { return fmt; }
				set { fmt = value; }
			}
			
            public String Example
			{
				get { return FormatValues.GetFormattedDateTime(fmt); }
			}

			public DateTimeFormat(String format)
			{
				this.fmt = format;
			}
		}

		public AxDateFormat()
		{
			InitializeComponent();

			if (! DesignMode)
			{
				LoadOptions(new FormatValues());
			}
            // Read after InitializeComponent has applied the designer size, so it is 296 unless
            // that size changes.
            defaultWidth = this.Size.Width;
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Height = cmbDateFormats.PreferredHeight;
            // Making the grid a child of the combo places it over the combo's text area, so a
            // custom format can be typed while the drop-down still lists the presets.
            cmbDateFormats.Controls.Add(gexCurrentFormat);
            UpdateGridSize();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            cmbDateFormats.Width = ClientSize.Width;
            UpdateGridSize();
        }

        private void UpdateGridSize()
        {
            gexCurrentFormat.Location = cmbDateFormats.DisplayRectangle.Location;
            gexCurrentFormat.Height = cmbDateFormats.DisplayRectangle.Height;
            // Leaves a strip as wide as the combo's preferred height uncovered on the right; with
            // the display rectangle at X 2, width 292 and preferred height 20, the width is 292 -
            // 20 + 4 = 276.
            int width = cmbDateFormats.DisplayRectangle.Width - cmbDateFormats.PreferredHeight + 2 * cmbDateFormats.DisplayRectangle.Location.X;
            if (width < 0)
            {
                width = 1;
            }
            gexCurrentFormat.Width = width;
        }

		/// <summary>
		/// The grid's data source holds this same instance, so only its Format is changed and the
		/// object itself is never replaced.
		/// </summary>
		private DateTimeFormat currentDateTimeFormat = new DateTimeFormat(string.Empty);

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CurrentFormatValue
        {
            get
            {
                return currentDateTimeFormat.Format;
            }
            set
            {
                try
                {
                    // Detached so setting the value from code does not run the handler and call
                    // SetDirty.
                    cmbDateFormats.ValueChanged -= new EventHandler(cmbDateFormats_ValueChanged);

                    if (value == null)
                    {
                        currentDateTimeFormat.Format = string.Empty;
                    }
                    else
                    {
                        currentDateTimeFormat.Format = value;
                    }
                    cmbDateFormats.Value = currentDateTimeFormat.Format;
                    gexCurrentFormat.Refetch();
                }
                finally
                {
                    cmbDateFormats.ValueChanged += new EventHandler(cmbDateFormats_ValueChanged);
                }
            }
        }

		public void LoadOptions(IDateFormat df)
		{
			if (this.DesignMode)
			{
				return;
			}

			// doNotify stays false for the whole load and is restored in the finally block, even
			// if reading df throws.
			doNotify = false;
			try
			{
                this.cmbDateFormats.ValueChanged -= new System.EventHandler(this.cmbDateFormats_ValueChanged);

				List<DateTimeFormat> fmts = new List<DateTimeFormat>(df.AvailableFormats.Length);
				foreach (string fmt in df.AvailableFormats)
				{
					fmts.Add(new DateTimeFormat(fmt));
				}
				this.cmbDateFormats.DataSource = fmts;

                // Set before the grid is bound, so the first fetch already shows the loaded
                // format.
                currentDateTimeFormat.Format = df.CurrentFormat;

				// A one-element array wrapping the shared instance; later Format changes appear
				// after Refetch.
				gexCurrentFormat.DataSource = new DateTimeFormat[]{ currentDateTimeFormat};
				gexCurrentFormat.Refetch();
			}
			finally
			{
                this.cmbDateFormats.ValueChanged += new System.EventHandler(this.cmbDateFormats_ValueChanged);
				doNotify = true;
			}
		}

		public void SaveOptions(IDateFormat df)
		{
			if (this.DesignMode)
			{
				return;
			}

			df.CurrentFormat = currentDateTimeFormat.Format;
		}

		public bool CheckCorrectness()
		{
            // Validates whatever is currently stored, whether it came from the list or was typed.
            if (!FormatValues.IsValidFormat(currentDateTimeFormat.Format))
			{
				MetroMessage.Warning(Properties.GuiStrings.PleaseCorrectDateFormat, MessageBoxButtons.OK);
				return false;
			}
			return true;
		}

		private void RefreshExample()
		{
			// Takes the committed value of the first column, which is the format.
			currentDateTimeFormat.Format = gexCurrentFormat.GetValue(0).ToString();

			// Reformatting the row runs FormattingRow again, so the example cell follows the new
			// format.
			gexCurrentFormat.GetRow().Format();
			gexCurrentFormat.Invalidate();
		}

		#region Event handlers
		private void cmbDateFormats_ValueChanged(object sender, EventArgs e)
		{
			// A value that is not a string becomes null here.
			currentDateTimeFormat.Format = cmbDateFormats.Value as string;
			gexCurrentFormat.Refetch();
			SetDirty();
		}

		private void gexCurrentFormat_CellEdited(object sender, ColumnActionEventArgs e)
		{
			// Reads the displayed text of the format cell before RefreshExample re-reads its
			// value.
			currentDateTimeFormat.Format = gexCurrentFormat.GetRow().Cells[0].Text;
			RefreshExample();
		}

		private void gexCurrentFormat_CellValueChanged(object sender, ColumnActionEventArgs e)
		{
			RefreshExample();
			try
			{
                // The handler is detached so copying the typed format into the combo does not
                // overwrite it again.
                cmbDateFormats.ValueChanged -= new System.EventHandler(this.cmbDateFormats_ValueChanged);
				cmbDateFormats.Value = currentDateTimeFormat.Format;
			}
			finally
			{
                cmbDateFormats.ValueChanged += new System.EventHandler(this.cmbDateFormats_ValueChanged);
			}
			SetDirty();
		}

		private void gexCurrentFormat_FormattingRow(object sender, RowLoadEventArgs e)
		{
			// Column 0 holds the format; column 1 is filled here with the sample or an error text.
			string fromatValue = e.Row.Cells[0].Value as string;
            if (FormatValues.IsValidFormat(fromatValue))
            {
                e.Row.Cells[1].Text = FormatValues.GetFormattedDateTime(fromatValue);
                e.Row.Cells[1].FormatStyle = gexCurrentFormat.RowFormatStyle;
            }
            else
            {
                // An invalid pattern shows a message and the error style instead of a sample date.
                e.Row.Cells[1].Text = Properties.GuiStrings.InvalidFormat;
                e.Row.Cells[1].FormatStyle = gexCurrentFormat.RowWithErrorsFormatStyle;
            }
		}
		#endregion
	}
}
