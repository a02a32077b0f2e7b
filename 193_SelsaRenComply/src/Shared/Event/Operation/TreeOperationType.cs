/*
 * Leaf of the operation checkbox tree holding a plain selected flag; the changes SetProperty
 * raises are what subcategory and category nodes subscribe to.
 */
namespace SelsaRen.Comply.Shared.Event.Operation
{
    public class TreeOperationType : NotifyPropertyChanged<TreeOperationType>
    {
        private bool m_isSelected;
        private OperationType m_operation;
        private string m_text;

        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                this.SetProperty(p => p.IsSelected, ref m_isSelected, value);
            }
        }

        public OperationType Operation
        {
            get { return m_operation; }
            set
            {
                m_operation = value;
                string name;

                // Display text comes from the friendly-name map when an entry exists, otherwise
                // from ToString, and is fixed at the time Operation is assigned.
                if (Mappings.OperationTypeFriendlyName.TryGetValue(m_operation, out name))
                {
                    m_text = name;
                }
                else
                {
                    m_text = m_operation.ToString();
                }
            }
        }

        public string Text
        {
            get { return m_text; }
        }

        public override string ToString()
        {
            return "{0} ({1})".FormatWith(Text, base.ToString());
        }
    }
}
