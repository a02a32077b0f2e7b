// The model classes the object model, the node and edge styles and the controller of this part name.
using System;
using System.Collections.Generic;
using SelsaRen.Common.Dependency;

namespace DependencyExplorer.Model.Database_Model
{
    /// <summary>
    /// One object another object depends on, and how.
    /// </summary>
    [Serializable]
    public class DependencyModel
    {
        public DependencyType DependencyType { get; set; }

        public string ObjectName { get; set; }

        public string SchemaName { get; set; }

        public string DatabaseName { get; set; }

        public string ServerName { get; set; }

        public IList<string> Columns { get; set; } = new List<string>();
    }

    [Serializable]
    public class ColumnModel
    {
        public string Name { get; set; }

        public string NativeTypeName { get; set; }

        public bool IsPrimaryKey { get; set; }

        public bool IsForeignKey { get; set; }

        public bool IsUniqueKey { get; set; }

        public bool IsNull { get; set; }

        /// <summary>
        /// The key icon drawn beside the column, cached on first paint.
        /// </summary>
        public Svg.SvgDocument ObjectImage
        {
            get => m_objectImage;
            set => m_objectImage = value;
        }

        [NonSerialized]
        private Svg.SvgDocument m_objectImage;
    }

    [Serializable]
    public class ConstraintsModel
    {
        public string Name { get; set; }

        public string BodyValue { get; set; }

        public string ColumReference { get; set; }

        public bool IsDefaultConstraint { get; set; }
    }

    [Serializable]
    public class IndexModel
    {
        public string Name { get; set; }
    }
}

namespace DependencyExplorer.Model.Database_Model
{
    /// <summary>
    /// An object that a column of a table is referenced from.
    /// </summary>
    [Serializable]
    public class ObjectColumnModel
    {
        public ObjectColumnModel()
        {
        }

        public ObjectColumnModel(ObjectModel obj)
        {
            DatabaseName = obj.DatabaseName;
            SchemaName = obj.SchemaName;
            ObjectName = obj.ObjectName;
            ObjectClass = obj.ObjectClass;
        }

        public string DatabaseName { get; set; }

        public string SchemaName { get; set; }

        public string ObjectName { get; set; }

        public ItemClass ObjectClass { get; set; }
    }

    /// <summary>
    /// A column of a table and the objects that reference it.
    /// </summary>
    [Serializable]
    public class DependingColumnModel
    {
        public DependingColumnModel(string name, ObjectModel referencedObject, SelsaRen.Common.UI.Icons icon)
        {
            Name = name;
            Icon = icon;
            ReferencedObjects = new List<ObjectColumnModel>();
            if (referencedObject != null)
                ReferencedObjects.Add(new ObjectColumnModel(referencedObject));
        }

        public string Name { get; set; }

        public SelsaRen.Common.UI.Icons Icon { get; set; }

        public List<ObjectColumnModel> ReferencedObjects { get; }
    }
}
