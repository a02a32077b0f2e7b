/*
 * Pairs a value of any type with a checked flag, and routes both through the base class's
 * SetProperty so that setting either one goes through the same change-notification path, including
 * the assignments in the constructor.
 */
namespace SelsaRen.Comply.Gui
{
    public class Checkable<T> : NotifyPropertyChanged<Checkable<T>>
    {
        private bool m_IsChecked;
        private T m_data;

        public bool IsChecked
        {
            get { return m_IsChecked; }
            set { SetProperty(f => f.IsChecked, ref m_IsChecked, value); }
        }

        public T Data
        {
            get { return m_data; }
            set { SetProperty(f=>f.Data,ref m_data,value); }
        }

        public Checkable(T data, bool isChecked = false)
        {
            this.Data = data;
            IsChecked = isChecked;
        }
    }
}
