using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Controls.Classes;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// Contains public properties used for data source selection
    /// </summary>
    public class DataSourceSelection
    {
        private List<DatabaseEntity> m_items = new List<DatabaseEntity>();

        /// <summary>
        /// Array of database entities
        /// </summary>
        public ICollection<DatabaseEntity> Items
        {
            get
            {
                return m_items;
            }
        }

        /// <summary>
        /// Array of database entities which will be analyzed during the snapshot creation
        /// </summary>
        public ICollection<DatabaseEntity> ItemsForAnalyze
        {
            // Items are selected according to UseChecked: the checked ones when it is true,
            // otherwise the unchecked ones. A new list is built on each read, so changes to the
            // result are not kept.
            get
            {
                var items = new List<DatabaseEntity>();
                foreach (var itm in m_items)
                {
                    if (itm.Checked && UseChecked)
                    {
                        items.Add(itm);
                    }
                    else if (!itm.Checked && !UseChecked)
                    {
                        items.Add(itm);
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// If system databases will be processed
        /// </summary>
        public bool ShowSystemDatabases { get; set; }

        /// <summary>
        /// If encrypted version of password will be stored on hard drive
        /// </summary>
        public bool StoreEncryptedPassword { get; set; }

        /// <summary>
        /// If only selected databases will be processed or visa-versa
        /// </summary>
        public bool UseChecked { get; set; }

        /// <summary>
        /// Copies every entity through the DatabaseEntity copy constructor, so later edits to the
        /// items here do not reach the original through this list.
        /// </summary>
        public void CloneFrom(DataSourceSelection original)
        {
            ShowSystemDatabases = original.ShowSystemDatabases;
            UseChecked = original.UseChecked;
            StoreEncryptedPassword = original.StoreEncryptedPassword;
            m_items = new List<DatabaseEntity>();
            foreach (var entity in original.Items)
            {
                var item = new DatabaseEntity(entity);
                Items.Add(item);
            }
        }
    }
}
