using System;
using System.Reflection;
using System.Globalization;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using SelsaRen.DataDiff.Engine;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// This class holds all parameters that are needed to create reports. These are the enabled report types
    /// (CSV, HTML, Excel).
    /// </summary>
    [Serializable, Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class ReportOptions
	{
		#region Fields

		/// <summary>
		/// Options for data CSV report
		/// </summary>
		private DataCsvOptions dataCsv;
		/// <summary>
		/// Options for data CSV 2 report
		/// </summary>
		private DataCsvOptions dataCsv2;
		/// <summary>
		/// Options for data HTML report
		/// </summary>
		private DataHtmlOptions dataDetailedHtml;
		/// <summary>
		/// Options for data HTML 2 report
		/// </summary>
		private DataHtmlOptions dataDetailedHtml2;
		/// <summary>
		/// Options for data Excel report
		/// </summary>
		private DataHtmlOptions dataExcel;
		/// <summary>
		/// Options for data Excel 2 report
		/// </summary>
		private DataHtmlOptions dataExcel2;
		/// <summary>
		/// Options for data plain HTML report
		/// </summary>
		private DataHtmlOptions dataPlainHtml;
		/// <summary>
		/// Options for data plain HTML 2 report
		/// </summary>
		private DataHtmlOptions dataPlainHtml2;
		/// <summary>
		/// Report serializer
		/// </summary>
		[NonSerialized]
		private XmlSerializer reportOptionsSerializer;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets or sets the options for data CSV report.
		/// </summary>
		/// <value> 
		/// Options for data CSV report. </value>
		/// <exception cref="ArgumentNullException">${exception_valueNull}</exception>
		public DataCsvOptions DataCsv
		{
			// Created on first read, so the getter never returns null, even after deserialization
			// leaves the field empty.
			get { return dataCsv ??= new DataCsvOptions(); }
            set 
			{
				if (value == null)
					throw new ArgumentNullException("DataCsv");

				// Stores a copy, so later edits to the caller's object do not leak into these
				// options.
				dataCsv = (DataCsvOptions) value.Clone();
			}
		}


        /// <summary>
		/// Gets or sets the options for data CSV 2 report.
		/// </summary>
		/// <value> 
		/// Options for data CSV 2 report. </value>
		/// <exception cref="ArgumentNullException">${exception_valueNull}</exception>
		public DataCsvOptions DataCsv2
		{
			get { return dataCsv2 ??= new DataCsvOptions(); }
            set 
			{
				if (value == null)
					throw new ArgumentNullException("DataCsv2");

				dataCsv2 = (DataCsvOptions) value.Clone();
			}
		}

		/// <summary>
		/// Gets or sets the options for data HTML report.
		/// </summary>
		/// <value> 
		/// Options for data HTML report. </value>
		/// <exception cref="ArgumentNullException">${exception_valueNull}</exception>
		public DataHtmlOptions DataDetailedHtml
		{
			get { return dataDetailedHtml ??= new DataHtmlOptions(); }
			set
			{
				if (value == null)
					throw new ArgumentNullException("DataDetailedHtml");

				dataDetailedHtml = (DataHtmlOptions) value.Clone();
			}
		}


        /// <summary>
		/// Gets or sets the options for data HTML 2 report.
		/// </summary>
		/// <value> 
		/// Options for data HTML 2 report. </value>
		/// <exception cref="ArgumentNullException">${exception_valueNull}</exception>
		public DataHtmlOptions DataDetailedHtml2
		{
			get { return dataDetailedHtml2 ??= new DataHtmlOptions(); }
			set
			{
				if (value == null)
					throw new ArgumentNullException("DataDetailedHtml2");

				dataDetailedHtml2 = (DataHtmlOptions) value.Clone();
			}
		}


        /// <summary>
		/// Gets or sets the options for data Excel report.
		/// </summary>
		/// <value> 
		/// Options for data Excel report. </value>
		/// <exception cref="ArgumentNullException">${exception_valueNull}</exception>
		public DataHtmlOptions DataExcel
		{
			get { return dataExcel ??= new DataHtmlOptions(); }
            set 
			{
				if (value == null)
					throw new ArgumentNullException("DataExcel");

				dataExcel = (DataHtmlOptions) value.Clone();
			}
		}


        /// <summary>
		/// Gets or sets the options for data Excel 2 report.
		/// </summary>
		/// <value> 
		/// Options for data Excel2 report. </value>
		/// <exception cref="ArgumentNullException">${exception_valueNull}</exception>
		public DataHtmlOptions DataExcel2
		{
			get { return dataExcel2 ??= new DataHtmlOptions(); }
            set 
			{
				if (value == null)
					throw new ArgumentNullException("DataExcel2");

				dataExcel2 = (DataHtmlOptions) value.Clone();
			}
		}


        /// <summary>
		/// Gets or sets the options for data plain HTML report.
		/// </summary>
		/// <value> 
		/// Options for data plain HTML report. </value>
		/// <exception cref="ArgumentNullException">${exception_valueNull}</exception>
        public DataHtmlOptions DataPlainHtml 
		{
			get { return dataPlainHtml ??= new DataHtmlOptions(); }                       
			set 
			{
				if (value == null)
					throw new ArgumentNullException("DataPlainHtml");

				dataPlainHtml = (DataHtmlOptions) value.Clone();
			}
		}


        /// <summary>
		/// Gets or sets the options for data plain HTML 2 report.
		/// </summary>
		/// <value> 
		/// Options for data plain HTML 2 report. </value>
		/// <exception cref="ArgumentNullException">${exception_valueNull}</exception>
        public DataHtmlOptions DataPlainHtml2 
		{
			get { return dataPlainHtml2 ??= new DataHtmlOptions(); }                       
			set 
			{
				if (value == null)
					throw new ArgumentNullException("DataPlainHtml2");

				dataPlainHtml2 = (DataHtmlOptions) value.Clone();
			}
		}

		/// <summary>
		/// Created lazily and marked NonSerialized, because an XmlSerializer is not part of the
		/// option state and is rebuilt after binary deserialization.
		/// </summary>
		private XmlSerializer ReportOptionsSerializer => reportOptionsSerializer ??= new XmlSerializer(typeof(ReportOptions));

        #endregion Properties

        #region Methods

        /// <summary>
        /// Clone the given ReportOptions object
        /// </summary>
        /// <param name="ro"></param>
        public void Clone(ReportOptions ro)
        {
            if (ro == null)
				throw new ArgumentNullException("ro");
			// These getters create defaults lazily, so on a ReportOptions instance these null
			// checks never throw.
			if (ro.DataPlainHtml == null)
				throw new ArgumentNullException("ro.DataPlainHtml");
			if (ro.DataDetailedHtml == null)
				throw new ArgumentNullException("ro.DataDetailedHtml");
			if (ro.DataExcel == null)
				throw new ArgumentNullException("ro.DataExcel");

			// The field assignment is followed by the property setter, which clones again; the
			// second copy is the one that remains.
			dataPlainHtml = (DataHtmlOptions)ro.DataPlainHtml.Clone();
			DataPlainHtml = ro.DataPlainHtml;

			dataDetailedHtml = (DataHtmlOptions)ro.DataDetailedHtml.Clone();
			DataDetailedHtml = ro.DataDetailedHtml;

			dataExcel = (DataHtmlOptions)ro.DataExcel.Clone();
			DataExcel = ro.DataExcel;

			// The CSV options and the "2" variants of all report options are copied as well.
			DataCsv = ro.DataCsv;
			DataCsv2 = ro.DataCsv2;
			DataDetailedHtml2 = ro.DataDetailedHtml2;
			DataExcel2 = ro.DataExcel2;
			DataPlainHtml2 = ro.DataPlainHtml2;
        }

		/// <summary>
		/// Gets Xml representation of the <see cref="ReportOptions"/> instance.
		/// </summary>
		/// <returns>
		/// Xml representation.
		/// </returns>
		public string GetAsXml()
		{
			StringBuilder sb = new StringBuilder();
			// Invariant culture keeps number formatting in the XML the same on every machine.
			StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture);
			ReportOptionsSerializer.Serialize(sw, this);
			sw.Flush();
			sw.Close();
			// The XML declaration is stripped so the fragment can be embedded in larger XML.
			return XmlHelper.GetHeadlessXml(sb.ToString());
		}

		/// <summary>
		/// Sets the <see cref="ReportOptions"/> instance to represent the given xml data.
		/// </summary>
		/// <param name="xml"><see cref="ReportOptions"/> xml data.</param>
		public void SetXml(string xml)
		{
			// Old element names are mapped to the current names before deserializing; an empty
			// target name drops elements that no longer exist. For example, StructHtml is read as
			// StructureHtml.
			xml = XmlHelper.RenameElements(xml, new[]
				{
					new[]{"StructHtml", "StructureHtml"},
					new[]{"Differ", "Different"},
					new[]{"RecDestinationOnly", string.Empty},
					new[]{"RecSourceOnly", string.Empty},
					new[]{"RecDiffer", string.Empty},
					new[]{"ReqEqual", string.Empty},
					new[]{"DifferencesbyObject", "DifferencesByObject"}
				});
			StringReader sr = new StringReader(xml);
			// Deserializes into a temporary instance and copies the values into this one, so
			// existing references to this object stay valid.
			Clone((ReportOptions)ReportOptionsSerializer.Deserialize(sr));
			sr.Close();
		}
		#endregion Methods
    }
}
