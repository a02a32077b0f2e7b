using System.Xml.Serialization;
using System.Text;
using SelsaRen.Common.Scripting;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Defines the SQL Server 2016 column
    /// <para>SQL Server 2016 defines the types:
    /// 
    /// For SQL Server 2016: new properties: masking, generated always columns</para>
    /// </summary>
    public class Sql2016Column : Sql2014Column
    {
        /// <summary>
        /// Held as static readonly rather than const, so the comparisons below read the fields at
        /// run time.
        /// </summary>
        private static readonly byte NOT_APPLICABLE = 0;
        private static readonly byte AS_ROW_START = 1;

        #region generated columns properties
        /// <summary>
        /// masked state
        /// </summary>
        protected bool isMasked;

        /// <summary>
        /// masking function against which the column is masked
        /// </summary>
        protected string maskingFunction;

        /// <summary>
        /// Indicates if this column is generated always as row start or row end
        /// </summary>
        protected byte generatedAlwaysType;

        /// <summary>
        /// Description of the generated always type of this column
        /// </summary>
        protected string generatedAlwaysTypeDesc;

        /// <summary>
        /// Indicates if the column is masked
        /// </summary>
        [XmlSerializable]
        public bool IsMasked
        {
            get { return this.isMasked; }
            set { isMasked = value; }
        }

        /// <summary>
        /// Indicates masking function used on column level
        /// </summary>
        [XmlSerializable]
        public string MaskingFunction
        {
            get { return this.maskingFunction; }
            set { maskingFunction = value; }
        }

        /// <summary>
        /// Gets or sets indication of value of a column
        /// </summary>
        [XmlSerializable]
        public byte GeneratedAlwaysType
        {
            get { return generatedAlwaysType; }
            set { generatedAlwaysType = value; }
        }

        /// <summary>
        /// Gets or sets description of value of a column
        /// </summary>
        [XmlSerializable]
        public string GeneratedAlwaysTypeDesc
        {
            get { return generatedAlwaysTypeDesc; }
            set { generatedAlwaysTypeDesc = value; }
        }

        #endregion

        /// <summary>
        /// Function to add masked with attribute
        /// </summary>
        /// <param name="script"></param>
        protected override void AddMaskedWith(StringBuilder script)
        {
            if (IsMasked)
            {
                // The masking function text is put between single quotes exactly as stored, with
                // no escaping; a null function gives empty quotes.
                script.AppendFormat(CultureInfo.InvariantCulture, " MASKED WITH (FUNCTION = '{0}')", MaskingFunction);
            }
        }

        protected override void AddGeneratedAlwaysAttribute(StringBuilder script)
        {
            // Any value above 0 emits the clause; 1 gives START and every other nonzero value
            // gives END.
            if (generatedAlwaysType > NOT_APPLICABLE)
            {
                // Example: a value of 1 appends " GENERATED ALWAYS AS ROW START", and 2 appends "
                // GENERATED ALWAYS AS ROW END".
                script.AppendFormat(CultureInfo.InvariantCulture, " GENERATED ALWAYS AS ROW {0}", generatedAlwaysType == AS_ROW_START ? "START" : "END");
            }
        }
    }
}
