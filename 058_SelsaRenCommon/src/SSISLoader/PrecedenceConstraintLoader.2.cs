/*
 * Loads precedence constraints, storing the two executables a constraint links as their names
 * instead of as nested objects.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class PrecedenceConstraintLoader : DtsObjectLoader
    {
        public PrecedenceConstraintLoader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementLoader

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).PrecedenceConstraintType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The Name is read through the name interface type. When it is null the property is
            // still written as an empty string; otherwise it is written as the name's ToString
            // text. Other properties pass through unchanged.
            if (propertyName == "ConstrainedExecutable" || propertyName == "PrecedenceExecutable")
            {
                var name = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsNameType, value, NAMEPROPERTY);
                if (name == null)
                    base.AddProperty(element, propertyName, TypeCode.String, string.Empty, obj, collectionKeys);
                else
                    base.AddProperty(element, propertyName, TypeCode.String, name.ToString(), obj, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }

        #endregion
    }
}
