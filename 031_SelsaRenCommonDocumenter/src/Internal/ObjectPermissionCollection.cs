using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Internal
{
    /// <summary>
    /// Collection of objects with permissions.
    /// </summary>
    internal class ObjectPermissionCollection : IEnumerable<UserPermissions>
    {
        #region Inteface implementation

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region IEnumerable<UserPermissions> Members

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.IEnumerator`1"/> object that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<UserPermissions> GetEnumerator()
        {
            // Enumeration gives one entry per documented object, with no promised order.
            return m_objects.Values.GetEnumerator();
        }
        #endregion

        #region Private fields

        /// <summary>
        /// Dictionary of object, key is object (sql object), value is permissions for this object.
        /// </summary>
        private readonly Dictionary<object, UserPermissions> m_objects = new Dictionary<object, UserPermissions>();
        #endregion

        #region Private methods
        /// <summary>
        /// Add permission to user
        /// </summary>
        /// <param name="documentedObject">The object on which permissions are granted</param>
        /// <param name="permission">Added permission</param>
        /// <param name="state">State of this permission</param>
        /// <param name="column">true, if this column permission</param>
        public void AddPermission(object documentedObject, string permission, string state, bool column)
        {
            UserPermissions currentUserPermisiions;
            // The first permission for an object creates its entry, and later ones are merged into
            // that same entry.
            if (!m_objects.TryGetValue(documentedObject, out currentUserPermisiions))
            {
                currentUserPermisiions = new UserPermissions(documentedObject);
                m_objects[documentedObject] = currentUserPermisiions;
            }
            currentUserPermisiions.AddPermission(permission, state, column);
        }
        #endregion
    }
}
