/*
 * Loads precedence constraints, storing the executables they link by name rather than as nested
 * objects.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class PrecedenceConstraintLoader : DtsObjectLoader
    {
        public PrecedenceConstraintLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).PrecedenceConstraintType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Both executables are read through IDtsNameType. Each Name is stored as a string, or
            // as an empty string if none is found, so a constraint between two tasks keeps only
            // the two task names.
            if (propertyName == "ConstrainedExecutable" || propertyName == "PrecedenceExecutable")
            {
                object objValue = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsNameType, value, NAMEPROPERTY); 
                if (objValue == null)
                    base.AddProperty(element, propertyName, TypeCode.String, string.Empty, obj, collectionKeys);
                else
                    base.AddProperty(element, propertyName, TypeCode.String, objValue.ToString(), obj, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
