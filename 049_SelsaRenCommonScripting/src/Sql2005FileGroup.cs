using System;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// The SQL Server 2005 File Group
	/// </summary>
    public class Sql2005FileGroup: Sql2005DataSpace
    {
		#region Constructor
		/// <summary>
		/// This constructor is not intended for public usage.
		/// </summary>
        internal Sql2005FileGroup()
        {
        }
        #endregion

        #region ISqlObject Members

        /// <summary>
        /// The object class
        /// </summary>
        /// <value></value>
        public override SqlObjClass ObjectClass
        {
            get
            {
                // Keeps this data space reported as a file group rather than any other data space
                // class.
                return SqlObjClass.FileGroup;
            }
        }

        /// <summary>
        /// The object class name
        /// </summary>
        /// <value></value>
        public override string ObjectClassName
        {
            get
            {
                return "File Group";
            }
        }
        #endregion


		/// <summary>
		/// Guid.Empty is the value until metadata supplies a filegroup guid.
		/// </summary>
		private System.Guid filegroupGuid = System.Guid.Empty;

		#region metadata
		/// <summary>
		/// File group guid
		/// </summary>
		[XmlSerializable]
		public Guid FilegroupGuid
		{
			get
			{
				return filegroupGuid;
			}
			set
			{
				filegroupGuid = value;
			}
		}
		#endregion
    }
}
