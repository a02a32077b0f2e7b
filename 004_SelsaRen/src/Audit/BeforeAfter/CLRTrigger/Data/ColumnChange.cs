/*
 * Carries one column's name, its before and after values as text, and the key of the row it
 * belongs to.
 */
namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Data
{
    public class ColumnChange
    {
        public ColumnChange()
        { }

        /// <summary>
        /// The identifier is stored as its ToString text, so a null identifier throws here.
        /// </summary>
        public ColumnChange(object recordIdentifier)
        {
            ChangeKeyValue = recordIdentifier.ToString();
        }

        public string AfterValue
        {
            get;
            set;
        }

        public string BeforeValue
        {
            get;
            set;
        }

        public string ChangeKeyValue
        {
            get;
            set;
        }

        public string ColumnName
        {
            get;
            set;
        }
    }
}
