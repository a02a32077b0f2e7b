/*
 * Loads SSIS variables without their ID. Object-typed values are stored as text, and each
 * variable's package path is added as VariablePath.
 */
namespace SelsaRen.Common.SsisLoader
{
    internal class VariableLoader : DtsObjectNoIdLoader
    {
        public VariableLoader(SsisVersion version) : base(version)
        {
        }

        public override System.Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).VariableType;
        }

        protected override void AddProperty(Element element, string propertyName, System.TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Only a non-null value whose runtime TypeCode is Object is converted with ToString,
            // and the reported type code is passed on unchanged. Strings, numbers and dates keep
            // their own value.
            if (propertyName == "Value" && value != null && System.Type.GetTypeCode(value.GetType()) == System.TypeCode.Object)               
                base.AddProperty(element, propertyName, type, value.ToString(), obj, collectionKeys);
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }

        internal override void ObjectToElement(object obj, System.Type type, Element element, int deep, string[] collectionKeys)
        {
            base.ObjectToElement(obj, type, element, deep, collectionKeys);
            if (obj == null)
                return;

            // GetPackagePath is called through reflection after the base load. When it returns
            // null, no VariablePath is added.
            object objValue = SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).VariableType, obj, "GetPackagePath", new object[0], true);
            if (objValue != null)
                AddProperty(element, "VariablePath", System.TypeCode.String, objValue.ToString(), obj, collectionKeys);
        }
    }
}
