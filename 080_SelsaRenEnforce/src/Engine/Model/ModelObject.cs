/*
 * Abstract base for named model entities that load from a DataRow and save to a DataSet. Its Name
 * serves as the key for ModelCollection and for sorting.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace SelsaRen.Enforce.Engine.Model
{
    [DefaultProperty("Name")]
    public abstract class ModelObject : IComparable
    {
        #region variables

        /// <summary>
        /// Starts at -1 and is exposed read-only through ID, so only internal code can assign it.
        /// </summary>
        internal int id = -1;

        protected string name = string.Empty;

        #endregion variables

        #region construction

        internal ModelObject()
        {
        }

        #endregion construction

        #region properties

        [Category("Basic")]
        [Description("Unique ID.")]
        [PropertyOrder(0)]
        [XmlElement]
        public int ID
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>
        /// Key is Name, so renaming an object held in a ModelCollection needs ChangeItemKey to keep
        /// lookups working.
        /// </summary>
        [Browsable(false)]
        public string Key
        {
            get
            {
                return this.Name;
            }
        }

        [Category("Basic")]
        [Description("Unique name.")]
        [PropertyOrder(5)]
        public virtual string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        #endregion properties

        #region abstract methods

        abstract internal void Load(DataRow row);

        abstract internal void Save(DataSet ds);

        #endregion abstract methods

        #region methods

        /// <summary>
        /// Throws for a null or non-ModelObject argument; ordering follows culture-sensitive string
        /// comparison of the keys.
        /// </summary>
        public int CompareTo(Object obj)
        {
            return Key.CompareTo(((ModelObject)obj).Key);
        }

        #endregion methods

        #region overrides

        /// <summary>
        /// Reads the field directly, so a subclass overriding Name does not change this text.
        /// </summary>
        public override String ToString()
        {
            return this.name;
        }

        #endregion overrides

        #region variables/constants

        private Controller dc = Controller.Instance;

        #endregion variables/constants
    }
}
