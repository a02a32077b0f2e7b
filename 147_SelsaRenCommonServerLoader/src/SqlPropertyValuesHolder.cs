/*
 * Name and value pair shaped like an SMO property entry, used to hold values outside an SMO
 * object. Value is fixed at construction. Readable and Retrieved are always true, and Dirty,
 * Expensive and Writable are always false, as they have no setters.
 */
using System;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Mail;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Wraps Propery object. Due to privacy of original property elements we can't inherit and  override 
    /// </summary>
    public class SqlPropertyValuesHolder
    {
        #region Constructor
        public SqlPropertyValuesHolder(string Name, object Value)
        {
            this.Name = Name;
            this.Value = Value;
        }
        #endregion
        #region Properties
        public bool Readable { get; } = true;
        public bool Retrieved { get; } = true;
        public bool Dirty { get; }
        public bool Expensive { get; }
        /// <summary>
        /// A null Value makes IsNull true.
        /// </summary>
        public bool IsNull { get { return Value == null; } }
        public string Name { get; set; }
        /// <summary>
        /// Type calls Value.GetType(), so it throws NullReferenceException when Value is null.
        /// Check IsNull first.
        /// </summary>
        public Type Type { get { return Value.GetType(); } }
        public object Value { get; }
        public bool Writable { get; }
        #endregion
    }
}
