/*
 * Leaf node of the operation tree that holds one operation's selection flag directly, plus a
 * display Text. The Operation setter fills Text from the friendly-name mapping or the enum name.
 * Parent subcategory and category nodes listen for IsSelected changes raised through SetProperty
 * and recompute their own mixed state.
 */
using System;
using System.Runtime.Serialization;


namespace SelsaRen.Comply.Shared.Event.Operation
{
    [DataContract]
    [Serializable]
    public class TreeOperationType : NotifyPropertyChanged<TreeOperationType>
    {
        private bool m_isSelected;
        private OperationType m_operation;
        private string m_text;
        [DataMember]
        public bool IsSelected
        {
            get
            {
                return this.m_isSelected;
            }

            set
            {
                this.SetProperty(p => p.IsSelected, ref this.m_isSelected, value);
            }
        }

        public OperationType Operation
        {
            get 
            { 
                return m_operation;
            }
            set 
            {
                m_operation = value;
                string text;
                // Text only changes when Operation is set, so it stays null until then.
                if (Mappings.OperationTypeFriendlyName.TryGetValue(m_operation, out text))
                    m_text = text;
                else
                    m_text = m_operation.ToString();
            }
        }

        [DataMember]
        public string Text
        {
            get { return this.m_text; }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Text, base.ToString());
        }
    }
}
