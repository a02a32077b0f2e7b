using System;
using SelsaRen.SourceControl.SC.Interfaces;

namespace SelsaRen.SourceControl.SC.Cache
{
    /// <summary>
    /// Describes an object status in source control.
    /// </summary>
    public class ObjectStatus : ICloneable
    {
        private string m_owner;
        private MappedStatus m_checkoutStatus;
        private string m_scPath;

        /// <summary>
        /// Constructor
        /// </summary>
        public ObjectStatus()
        {
            m_owner = null;
            m_checkoutStatus = MappedStatus.CheckedIn;
            m_scPath = null;
        }

        /// <summary>
        /// Private constructor.
        /// </summary>
        /// <param name="original"></param>
        private ObjectStatus(ObjectStatus original)
            : this()
        {
            // A null original leaves the defaults from this(): checked in, no owner or path.
            if (original == null)
                return;

            m_owner = original.m_owner;
            m_checkoutStatus = original.m_checkoutStatus;
            m_scPath = original.m_scPath;
        }

        /// <summary>
        /// Gets or sets a name of object owner.
        /// </summary>
        public string Owner
        {
            get { return m_owner; }
            set { m_owner = value; }
        }

        /// <summary>
        /// Gets or sets the checkout status of a source control object.
        /// </summary>
        public MappedStatus CheckoutStatus
        {
            get { return m_checkoutStatus; }
            set { m_checkoutStatus = value; }
        }

        /// <summary>
        /// Gets or sets the path in source control.
        /// </summary>
        public string ScPath
        {
            get { return m_scPath; }
            set { m_scPath = value; }
        }

        public bool ValueEquals(ObjectStatus obj)
        {
            if (obj == null)
                return false;

            try
            {
                // Ordinal, case-sensitive string comparison, unlike the case-insensitive key
                // matching in NamedObject.
                return
                    obj.m_owner == m_owner &&
                    obj.m_checkoutStatus == m_checkoutStatus && 
                obj.m_scPath == m_scPath;
            }
            catch
            {
                return false;
            }
        }

        public object Clone()
        {
            // Copy of value fields only, so editing the clone does not change the cached instance.
            return new ObjectStatus(this);
        }
    }
}
