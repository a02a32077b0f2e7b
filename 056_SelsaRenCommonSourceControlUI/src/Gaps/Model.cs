using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Core;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// The linking wizard's model: what the wizard's pages and the filters read and set.
    /// </summary>
    internal partial class Model : IDisposable
    {
        private SourceControlDriver m_driver;

        /// <summary>
        /// The driver picked on the first page; the pages follow its change.
        /// </summary>
        public SourceControlDriver Driver
        {
            get { return m_driver; }
            set
            {
                if (ReferenceEquals(m_driver, value))
                    return;
                m_driver = value;
                SelectedDriverChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedDriverChanged;

        /// <summary>
        /// The object type to file mapping the filter page edits.
        /// </summary>
        public DbTypeToFileNameMap Map { get; set; }

        /// <summary>
        /// Set when the mapping changed, so the confirm-mapping step lists the objects again.
        /// </summary>
        public bool NeedRefreshConfirmMapping { get; set; }

        /// <summary>
        /// The objects the confirm-mapping step last mapped, by their qualified name.
        /// </summary>
        public Dictionary<string, ISqlObject> DicLastMappedObjects { get; } = new Dictionary<string, ISqlObject>();

        public void ResetRecentlyMappedObjects()
        {
            DicLastMappedObjects.Clear();
        }

        /// <summary>
        /// Frees the scripter's metadata.
        /// </summary>
        public void Dispose()
        {
            Scripter?.Free();
            Scripter = null;
        }

        /// <summary>
        /// The linked database's scripter; the filters reload it to list its objects again.
        /// </summary>
        public IScripting Scripter { get; set; }

        /// <summary>
        /// Raised with the schemas (no sender) and then with the objects (the model as sender).
        /// </summary>
        public event EventHandler<ItemEventArgs> OnObjectsLoaded;

        /// <summary>
        /// Lists the user objects of the collection, and their schemas, to the filters.
        /// </summary>
        public void GetListOfObjects(IObjectsCollection objects)
        {
            var schemas = new SelsaRen.Common.SC.GenericObjectsCollection();
            var items = new SelsaRen.Common.SC.GenericObjectsCollection();
            var sqlObjects = objects?.AsICollection?.OfType<ISqlObject>().Where(o => !o.IsSystemObject).ToList();
            if (sqlObjects != null)
            {
                foreach (var owner in sqlObjects.Select(o => o.Owner).Where(o => !string.IsNullOrEmpty(o)).Distinct())
                    schemas.Add(new ObjectItem<GenericClass>(owner, SqlObjClass.Schema));
                foreach (var sqlObject in sqlObjects)
                    items.Add(new ObjectItem<GenericClass>(sqlObject.Name, sqlObject.ObjectClass, sqlObject.Owner));
            }
            OnObjectsLoaded?.Invoke(null, new ItemEventArgs(schemas));
            OnObjectsLoaded?.Invoke(this, new ItemEventArgs(items));
        }
    }
}
