/*
 * Keeps a checked flag and a text label, and notifies PropertyChanged listeners whenever IsChecked
 * is assigned.
 */
using System.ComponentModel;

namespace SelsaRen.Complete.Controls
{
    class TypeHeaderValue : INotifyPropertyChanged
    {
        private bool m_isChecked = false;

        public bool IsChecked
        {
            get
            {
                return this.m_isChecked;
            }
            set
            {
                this.m_isChecked = value;
                // Fires on every assignment, even when the value is unchanged.
                this.RasiePropertyChanged("IsChecked");
            }
        }


        /// <summary>
        /// Changes to Text raise no notification.
        /// </summary>
        public string Text { get; set; }

        public TypeHeaderValue(bool isChecked,string text)
        {
            // No handler can be attached yet, so this assignment notifies no one.
            this.IsChecked = isChecked;
            this.Text = text;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RasiePropertyChanged(string pn)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(pn));
            }
        }
    }
}
