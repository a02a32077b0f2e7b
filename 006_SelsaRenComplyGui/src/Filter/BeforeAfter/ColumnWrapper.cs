/*
 * Editable column entry in the before-after tree: a fixed column name plus Insert, Update and
 * Delete flags, each set through the base class's SetProperty with a selector naming that
 * property.
 */
using System.Runtime.CompilerServices;
using SelsaRen.Comply.Gui;


namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
    public class ColumnWrapper : NotifyPropertyChanged<ColumnWrapper>
    {
        public ColumnWrapper(string name, bool insert = false, bool update = false, bool delete = false)
        {
            Name = name;
            Insert = insert;
            Update = update;
            Delete = delete;
        }

        /// <summary>
        /// Returns a separate instance with the same name and flags. Handlers attached to the
        /// original are not carried over, and changing the copy leaves the original unchanged.
        /// </summary>
        internal ColumnWrapper Clone()
        {
            return new ColumnWrapper(Name, Insert, Update, Delete);
        }

        /// <summary>
        /// Set only by the constructor because the setter is private.
        /// </summary>
        public string Name { get; private set; }

        private bool _insert;
        public bool Insert
        {
            get { return _insert; }
            set { SetProperty(p => p.Insert, ref _insert, value); }
        }

        private bool _update;
        public bool Update
        {
            get { return _update; }
            set { SetProperty(p => p.Update, ref _update, value); }
        }

        private bool _delete;
        public bool Delete
        {
            get { return _delete; }
            set { SetProperty(p => p.Delete, ref _delete, value); }
        }
    }
}
