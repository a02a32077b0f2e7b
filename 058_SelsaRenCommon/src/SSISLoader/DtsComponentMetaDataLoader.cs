/*
 * Works out the element type name for data-flow component metadata objects, with subclasses bound
 * to the 90 and 100 interface types. GetElementTypeName first asks
 * GetTypeNameFromManagedComponent. The base version of that method returns empty, and the
 * subclasses answer from the UserComponentTypeName custom property. If that gives nothing, the
 * component's ComponentClassID is resolved to a ProgID, and when that lookup fails the generic
 * name from ObjectElementLoader is used.
 */
using System;
using System.Collections;
using System.Reflection;

namespace SelsaRen.Common.SsisLoader
{
    internal class DtsComponentMetaDataLoader : ObjectElementLoader
    {
        public DtsComponentMetaDataLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Hook for subclasses. An empty result makes GetElementTypeName fall through to the class
        /// ID lookup.
        /// </summary>
        protected virtual string GetTypeNameFromManagedComponent(object obj, Type type)
        {
            return string.Empty;
        }

        internal override string GetElementTypeName(object obj, Type type)
        {
            string typeName = GetTypeNameFromManagedComponent(obj, type);
            // A null result and an empty result both count as having no managed name.
            if (string.IsNullOrEmpty(typeName))
                typeName = GetTypeNameFromUnmanagedComponent(obj, type);

            return typeName;
        }

        private string GetTypeNameFromUnmanagedComponent(object obj, Type type)
        {
            string typeName = string.Empty;
            // ComponentClassID is read by reflection and must parse as a Guid, otherwise the Guid
            // constructor throws.
            PropertyInfo classIdProperty = type.GetProperty("ComponentClassID");
            string classId = (string)classIdProperty.GetValue(obj, null);
            Guid id = new Guid(classId);
            string progId;
            // A return of 0 is treated as success. On any other result the generic base name is
            // used.
            if (NativeMethods.ProgIDFromCLSID(ref id, out progId) == 0)
            {
                string[] components = progId.Split('.');
                // Only a three-part ProgID is used, and its first two parts are kept: "A.B.1"
                // gives "A.B". Any other number of parts leaves the name empty.
                if (components.Length == 3)
                    typeName = string.Format("{0}.{1}", components[0], components[1]);
            }
            else
                typeName = base.GetElementTypeName(obj, type);

            return typeName;
        }
    }

    internal class DtsComponentMetaData90Loader : DtsComponentMetaDataLoader
    {
        public DtsComponentMetaData90Loader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsComponentMetaData90Type;
        }

        protected override string GetTypeNameFromManagedComponent(object obj, Type type)
        {
            string typeName = string.Empty;
            PropertyInfo classIdProperty = type.GetProperty("CustomPropertyCollection");
            IEnumerable customPropertyCollection = classIdProperty.GetValue(obj, null) as IEnumerable;
            if (customPropertyCollection != null)
            {
                // Every custom property is scanned without stopping. If several are named
                // UserComponentTypeName, the last one with a non-null value wins.
                foreach (object customProperty in customPropertyCollection)
                {
                    object propertyName = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsCustomProperty90Type, customProperty, "Name");
                    if (propertyName != null && propertyName.ToString() == "UserComponentTypeName")
                    {
                        object propertyValue = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsCustomProperty90Type, customProperty, "Value");
                        if (propertyValue != null)
                        {
                            typeName = propertyValue.ToString();
                            // Keeps the text before the first comma, then takes its last
                            // dot-separated part, so "Ns.Sub.MyComponent, MyAssembly" gives
                            // "MyComponent".
                            string[] tokens = typeName.Split(new char[1] { ',' })[0].Split(new char[1] { '.' });
                            typeName = tokens[tokens.Length - 1];
                        }
                    }
                }
            }
            return typeName;
        }
    }

    internal class DtsComponentMetaData100Loader : DtsComponentMetaDataLoader
    {
        public DtsComponentMetaData100Loader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsComponentMetaData100Type;
        }

        protected override string GetTypeNameFromManagedComponent(object obj, Type type)
        {
            string typeName = string.Empty;
            PropertyInfo classIdProperty = type.GetProperty("CustomPropertyCollection");
            IEnumerable customPropertyCollection = classIdProperty.GetValue(obj, null) as IEnumerable;
            if (customPropertyCollection != null)
            {
                // Same scan as the 90 loader, but names and values are read through
                // IDtsCustomProperty100Type.
                foreach (object customProperty in customPropertyCollection)
                {
                    object propertyName = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsCustomProperty100Type, customProperty, "Name");
                    if (propertyName != null && propertyName.ToString() == "UserComponentTypeName")
                    {
                        object propertyValue = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsCustomProperty100Type, customProperty, "Value");
                        if (propertyValue != null)
                        {
                            typeName = propertyValue.ToString();
                            string[] tokens = typeName.Split(new char[1] { ',' })[0].Split(new char[1] { '.' });
                            typeName = tokens[tokens.Length - 1];
                        }
                    }
                }
            }
            return typeName;
        }
    }
}
