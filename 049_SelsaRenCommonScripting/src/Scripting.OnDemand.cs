namespace SelsaRen.Common.Scripting
{
    public partial class Scripting
    {
        /// <summary>
        /// True when the connected server is SQL Server 2005
        /// </summary>
        public bool IsSQL2005 => m_loader != null && m_loader.IsSql2005;

        /// <summary>
        /// True when the connected server is SQL Server 2008
        /// </summary>
        public bool IsSQL2008 => m_loader != null && m_loader.IsSql2008;

        /// <summary>
        /// True when the connected server is SQL Server 2000
        /// </summary>
        public bool IsSQL2K => m_loader != null && m_loader.IsSql2K;

        /// <summary>
        /// Reads the objects list without the objects' scripts; the light loading option is put
        /// back afterwards.
        /// </summary>
        public bool ReloadObjectsListLight()
        {
            bool lightLoadingWithoutScript = FormatProvider.Options.LightLoadingWithoutScript;
            FormatProvider.Options.LightLoadingWithoutScript = true;
            try
            {
                return ReloadObjectsList();
            }
            finally
            {
                FormatProvider.Options.LightLoadingWithoutScript = lightLoadingWithoutScript;
            }
        }

        /// <summary>
        /// True when the object was listed without its metadata and script, which
        /// ReloadObjectScript then loads.
        /// </summary>
        public bool NeedLoadObjectScriptMetadata(ISqlObject sqlObject)
        {
            return m_loader != null && m_loader.NeedReloadObjectMetadata(sqlObject);
        }

        /// <summary>
        /// Reads the extended properties of the given name.
        /// </summary>
        public void ReloadExtendedProperties(string propertyName)
        {
            m_loader?.ReloadExtendedProperties(propertyName);
        }

        /// <summary>
        /// Reads the metadata of the object classes that hold sub-objects of the given class, so
        /// their lists are filled after a light load.
        /// </summary>
        public void ReloadSubObjectsList(SqlSubObjectClass subObjectClass)
        {
            SqlObjClass[] ownerClasses;
            switch (subObjectClass)
            {
                case SqlSubObjectClass.Column:
                    ownerClasses = new[] { SqlObjClass.Table, SqlObjClass.View, SqlObjClass.Function };
                    break;
                case SqlSubObjectClass.Parameter:
                    ownerClasses = new[] { SqlObjClass.Procedure, SqlObjClass.Function };
                    break;
                case SqlSubObjectClass.None:
                    return;
                default:
                    ownerClasses = new[] { SqlObjClass.Table, SqlObjClass.View };
                    break;
            }

            foreach (SqlObjClass ownerClass in ownerClasses)
            {
                ReloadObjectsMetadata(ownerClass);
            }
        }

        /// <summary>
        /// Puts an object made outside the loader into the collections, as the loader does with
        /// the objects it reads.
        /// </summary>
        public void AddObjToCollections(ISqlObject obj)
        {
            SqlObject sqlObject = obj as SqlObject;
            if (sqlObject == null)
                return;
            SqlObjectsCollection sqlCollection = GetCollectionByObjectClass(sqlObject.ObjectClass) as SqlObjectsCollection;
            if (sqlCollection != null)
                sqlCollection.Add(sqlObject);
            objects.Add(sqlObject);
            objectsById.Add(sqlObject);
        }

        /// <summary>
        /// Gives an object a new name and, when owner is given, the owner's name as its schema; the
        /// collections are keyed by name, so the object is taken out and put back.
        /// </summary>
        public void RenameObject(ISqlObject obj, string newName, ISqlObject owner)
        {
            SqlObject sqlObject = obj as SqlObject;
            if (sqlObject == null)
                return;
            RemoveObjFromCollections(sqlObject);
            sqlObject.Name = newName;
            if (owner != null)
                sqlObject.Owner = owner.Name;
            AddObjToCollections(sqlObject);
        }
    }
}
