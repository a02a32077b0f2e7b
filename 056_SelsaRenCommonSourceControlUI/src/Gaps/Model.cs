using System;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Core;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// The linking wizard's model: what the wizard's pages and the filters read and set.
    /// </summary>
    internal partial class Model
    {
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
