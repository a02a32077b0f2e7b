/*
 * Wraps an integer-valued option whose value is still kept as text in the base Option, converting
 * with the invariant culture on each read and write. Text that fails to parse reads as 0 instead
 * of throwing.
 */
using SelsaRen.Common.MsSQL;
using System.Globalization;
using System.Xml.Serialization;

namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// Provide access to xml attributtes Name and Value
    /// </summary>
    public class IntegerOption : Option
    {
        #region Constructors

        internal IntegerOption( string aName, int aDefault ) : base( aName, aDefault.ToString( CultureInfo.InvariantCulture ) ) { }

        #endregion

        #region Properties

        [XmlAttribute]
        public new int Value
        {
            get
                {
                try
                    {
                    return int.Parse( CurrentValue, CultureInfo.InvariantCulture );
                    }
                catch
                    {
                    return 0;
                    }
                }
            set
                {
                CurrentValue = value.ToString( CultureInfo.InvariantCulture );
                }
        }
        #endregion

        #region Convertion operator
        public static implicit operator int(IntegerOption option)
        {
          return option.Value;
        }
        #endregion
    }
}
