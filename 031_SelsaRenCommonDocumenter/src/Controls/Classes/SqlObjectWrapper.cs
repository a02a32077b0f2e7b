using System.Collections.Generic;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Objects;

namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    /// Used as wrapper for a SqlObject.
    /// </summary>
    public class SqlObjectWrapper
    {
        /// <summary>
        /// Indicates whether SqlObject's name matches the active filter.
        /// </summary>
        private bool m_filterMatched = true;

        /// <summary>
        /// Initializes wrapper instance.
        /// </summary>
        /// <param name="obj">The SqlObject being wrapped.</param>
        public SqlObjectWrapper(SqlObject obj)
        {
            // obj must not be null, because the next line reads it. The checked state lives in the
            // SqlObject, so every wrapper of the same object shows the same value.
            Obj = obj;
            Checked = Obj.Checked;
        }

        /// <summary>
        /// Gets or sets a value indicating whether checked status.
        /// </summary>
        public bool Checked
        {
            set => Obj.Checked = value;
            get => Obj.Checked;
        }

        /// <summary>
        /// Gets database name.
        /// </summary>
        public string Database => Obj.Database;

        /// <summary>
        /// Gets dictionary key.
        /// </summary>
        private string DictKey => Obj.DictKey;

        /// <summary>
        /// Gets match result against the filter.
        /// </summary>
        public bool FilterMatched
        {
            // This starts true, so an object counts as matching until a filter sets otherwise.
            get => m_filterMatched;
            set => m_filterMatched = value;
        }

        /// <summary>
        /// Gets dependencies.
        /// </summary>
        public List<DbObjectOption> Level2Data
        {
            get
            {
                // When no options are stored under the object's dictionary key, a new empty list
                // is returned instead of null.
                if (DbObjectOptionCollection.Contains(DictKey))
                {
                    return DbObjectOptionCollection.GetOptions(DictKey);
                }

                return new List<DbObjectOption>();
            }
        }

        /// <summary>
        /// Gets Name.
        /// </summary>
        public string Name => Obj.Name;

        /// <summary>
        /// Gets object.
        /// </summary>
        public SqlObject Obj { get; set; }

        /// <summary>
        /// Gets Owner.
        /// </summary>
        public string Owner => Obj.Owner;

        /// <summary>
        /// Gets Server.
        /// </summary>
        public string Server => Obj.Server;

        /// <summary>
        /// Gets a value indicating whether whether it is a system object.
        /// </summary>
        public bool System => Obj.IsSystem;
    }
}
