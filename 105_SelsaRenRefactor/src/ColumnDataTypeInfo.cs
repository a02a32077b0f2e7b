/*
 * Pairs a DataTypeInfo with the length, precision and scale given for one use of it, and renders
 * them as a type declaration through that type's GetDisplayName. The three shorter constructors
 * chain to the four-argument one and fill missing values from the type's MaxLength,
 * DefaultPrecision and DefaultScale. Equals and GetHashCode both work from ToString, so two
 * instances count as equal exactly when their rendered strings match.
 */
using System;

namespace SelsaRen.Refactor
{
    class ColumnDataTypeInfo
    {
        #region Private Fields (4) 

        private readonly DataTypeInfo m_dataTypeInfo;
        private int m_length;
        private int m_precision;
        private int m_scale;

        #endregion Private Fields 

        #region Constructors (4) 

        public ColumnDataTypeInfo(DataTypeInfo dti) :
            this(dti, dti.MaxLength)
        { }

        public ColumnDataTypeInfo(DataTypeInfo dti, int length) :
            this(dti, length, dti.DefaultPrecision, dti.DefaultScale)
        { }

        public ColumnDataTypeInfo(DataTypeInfo dti, int precision, int scale) :
            this(dti, dti.MaxLength, precision, scale)
        { }

        public ColumnDataTypeInfo(DataTypeInfo dti, int length, int precision, int scale)
        {
            m_dataTypeInfo = dti;
            // A zero length on char, varchar, nchar or nvarchar is stored as 1, so a system char
            // given length 0 renders as char(1). Text and ntext keep 0, and a length of -1, which
            // marks MAX, passes through unchanged.
            if(dti.IsString &&
                (0 == length) &&
                (NativeTypeId.Text != dti.SystemTypeId &&
                NativeTypeId.NText != dti.SystemTypeId))
            {
                 m_length = 1;
            }
            else
            {
                m_length = length;
            }

            m_precision = precision;
            m_scale = scale;
        }

        #endregion Constructors 

        #region Properties (3) 

        /// <summary>
        /// Gets the data type info stored in this object.
        /// </summary>
        internal DataTypeInfo TypeInfo
        {
            get { return m_dataTypeInfo; }
        }

        internal string FullName
        {
            // Passing false drops the ":base" suffix that ToString adds for non-system types.
            get { return m_dataTypeInfo.GetDisplayName(m_length, m_precision, m_scale, false); }
        }

        #endregion Properties 

        #region Public Methods (3) 

        public override string ToString()
        {
            return m_dataTypeInfo.GetDisplayName(m_length, m_precision, m_scale);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            // Comparisons should be made based on the string representation
            return this.ToString().Equals(obj.ToString());
        }

        public override int GetHashCode()
        {
            // Hashes the same string that Equals compares, so equal instances always get equal
            // hash codes.
            return this.ToString().GetHashCode();
        }

        #endregion Public Methods 

    }
}
