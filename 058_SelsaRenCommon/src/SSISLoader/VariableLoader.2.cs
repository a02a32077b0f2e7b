/*
 * Loads variables with "ID" hidden, stores object-typed values as text, and adds a "VariablePath"
 * property that holds the variable's package path.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class VariableLoader : DtsObjectNoIdLoader
    {
        public VariableLoader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementLoader

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).VariableType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Type.GetTypeCode returns Object for types without a TypeCode of their own, so such
            // values are stored as their ToString text while the passed type code is kept.
            // Built-in values, enums and null pass through unchanged.
            if (propertyName == "Value" && value != null && Type.GetTypeCode(value.GetType()) == TypeCode.Object)
                base.AddProperty(element, propertyName, type, value.ToString(), obj, collectionKeys);
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }

        internal override void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            base.ObjectToElement(obj, type, element, deep, collectionKeys);
            if (obj == null)
                return;
            // GetPackagePath is called by reflection after the base load, and when it returns null
            // no "VariablePath" is added. The new property goes through this class's AddProperty,
            // which sends it straight to the base.
            var packagePath = SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).VariableType, obj, "GetPackagePath", new object[] { }, true);
            if (packagePath != null)
                AddProperty(element, "VariablePath", TypeCode.String, packagePath.ToString(), obj, collectionKeys);
        }

        #endregion
    }
}
