/*
 * Typed layer over SqlObjectBase that keeps the wrapped SMO object as T and mirrors it into the
 * base's untyped OriginalObject. This lets inherited members such as State, Urn and UserData see
 * the same instance.
 */
using System;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public abstract class SqlObject<T> : SqlObjectBase where T : SqlSmoObject
    {
        #region Consructor
        internal SqlObject(T OriginalObject, SqlObjectBase Parent)
            : base(Parent, OriginalObject)
        {
            // The base constructor has already stored the object untyped. This assignment also
            // fills the typed field.
            this.OriginalObject = OriginalObject;
            this.Parent = Parent;
        }

        public SqlObject() 
        {
        }
        #endregion
        #region Common methods and properties

        private T m_OriginalObject;
        /// <summary>
        /// This property hides the base property with new rather than overriding it. Assigning
        /// through it, as GetDestinationObject does, keeps both views in step. Assigning through a
        /// SqlObjectBase reference updates only the untyped one.
        /// </summary>
        internal new T OriginalObject
        {
            get
            {
                return m_OriginalObject;
            }
            set
            {
                m_OriginalObject = value;
                base.OriginalObject = value;
            }
        }

        /// <summary>
        /// Returns default(PropertyType) both for a null original object and when Func throws. The
        /// exception is first reported to ExceptionHandler with this wrapper as context.
        /// </summary>
        internal PropertyType GetProperty<PropertyType>(Func<T, PropertyType> Func)
        {
            try
            {
                if (OriginalObject == null)
                {
                    PropertyType pvh = default(PropertyType);
                    return pvh;
                }
                else
                {
                    PropertyType result = Func(OriginalObject);
                    return result;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
                PropertyType pvh = default(PropertyType);
                return pvh;
            }
        }
        #endregion
    }
}
