/*
 * Works out a type name for data-flow component metadata objects. GetElementTypeName first asks
 * the version-specific subclass for a managed component name, and if that gives nothing it falls
 * back to the COM class registration of the component. The 90 and 100 subclasses differ only in
 * which interface type they read through. Both scan the custom properties for a
 * "UserComponentTypeName" entry and shorten it to its last name segment.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    class DtsComponentMetaDataLoader : ObjectElementLoader
    {
        public DtsComponentMetaDataLoader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementCreator

        /// <summary>
        /// A null or empty result from the managed lookup counts as not found, so returning
        /// string.Empty hands the decision to the COM path.
        /// </summary>
        internal override string GetElementTypeName(object obj, Type type)
        {
            string typeName = GetTypeNameFromManagedComponent(obj, type);

            if (string.IsNullOrEmpty(typeName))
                typeName = GetTypeNameFromUnmanagedComponent(obj, type);

            return typeName;
        }

        /// <summary>
        /// The base class gives no managed name, which sends every lookup on a plain
        /// DtsComponentMetaDataLoader to GetTypeNameFromUnmanagedComponent.
        /// </summary>
        protected virtual string GetTypeNameFromManagedComponent(object obj, Type type)
        {
            return string.Empty;
        }

        /// <summary>
        /// Reads ComponentClassID by reflection, turns it into a CLSID and asks COM for the
        /// registered ProgID. A ProgID of three dot-separated parts, such as "A.B.1", becomes
        /// "A.B". A found ProgID with any other number of parts yields an empty name. Only a failed
        /// ProgID lookup falls back to the base name.
        /// </summary>
        string GetTypeNameFromUnmanagedComponent(object obj, Type type)
        {
            string typeName = string.Empty;

            string cls = (string)(type.GetProperty("ComponentClassID").GetValue(obj, null));
            Guid clsid = new Guid(cls);
            string strProgId;
            // ProgIDFromCLSID returns an HRESULT, where zero means the ProgID was found and
            // strProgId holds it.
            int hr = NativeMethods.ProgIDFromCLSID(ref clsid, out strProgId);
            if (hr == 0)
            {
                string[] items = strProgId.Split('.');
                if (items.Length == 3)
                    typeName = string.Format("{0}.{1}", items[0], items[1]);
            }
            else
                typeName = base.GetElementTypeName(obj, type);
            return typeName;
        }

        #endregion
    }

    class DtsComponentMetaData90Loader : DtsComponentMetaDataLoader
    {
        public DtsComponentMetaData90Loader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementCreator

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsComponentMetaData90Type;
        }

        /// <summary>
        /// Walks every custom property and keeps the value of the one named
        /// "UserComponentTypeName". The loop does not stop at a match, so the last match wins. A
        /// missing collection or a missing property leaves the result empty, which makes the caller
        /// try the COM path.
        /// </summary>
        protected override string GetTypeNameFromManagedComponent(object obj, Type type)
        {
            string typeName = string.Empty;

            IEnumerable customProperties = type.GetProperty("CustomPropertyCollection").GetValue(obj, null) as IEnumerable;
            if (customProperties != null)
            {
                foreach (object customProperty in customProperties)
                {
                    var propertyName = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsCustomProperty90Type, customProperty, "Name");
                    if (propertyName != null && propertyName.ToString() == "UserComponentTypeName")
                    {
                        var value = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsCustomProperty90Type, customProperty, "Value");
                        if (value != null)
                        {
                            typeName = value.ToString();
                            // The value is handled as an assembly-qualified type name: text from
                            // the first comma on is dropped, then only the last dotted segment is
                            // kept, so "Ns.Sub.Comp, Asm" gives "Comp".
                            string[] items = typeName.Split(',')[0].Split('.');
                            typeName = items[items.Length - 1];
                        }
                    }
                }
            }
            return typeName;
        }

        #endregion
    }

    class DtsComponentMetaData100Loader : DtsComponentMetaDataLoader
    {
        public DtsComponentMetaData100Loader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementCreator

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsComponentMetaData100Type;
        }

        /// <summary>
        /// Same search as the 90 loader, but it reads the custom properties through the 100
        /// interface type.
        /// </summary>
        protected override string GetTypeNameFromManagedComponent(object obj, Type type)
        {
            string typeName = string.Empty;

            IEnumerable customProperties = type.GetProperty("CustomPropertyCollection").GetValue(obj, null) as IEnumerable;
            if (customProperties != null)
            {
                foreach (object customProperty in customProperties)
                {
                    var propertyName = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsCustomProperty100Type, customProperty, "Name");
                    if (propertyName != null && propertyName.ToString() == "UserComponentTypeName")
                    {
                        var value = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsCustomProperty100Type, customProperty, "Value");
                        if (value != null)
                        {
                            typeName = value.ToString();
                            string[] items = typeName.Split(',')[0].Split('.');
                            typeName = items[items.Length - 1];
                        }
                    }
                }
            }
            return typeName;
        }

        #endregion
    }
}
