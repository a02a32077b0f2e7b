using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// This class represents an SQL search property object in an SQL 2012 database.
	/// </summary>
	public class Sql2012SearchProperty : SqlSubObject
    {
        #region Class Data Members

        private int id;

        private Guid propertyGuid;

        private int intId;

        private string description;

        /// <summary>
        /// This constant stores the name by which this class can be referenced in the XML file
        /// </summary>
        public const string CLASS_NAME = "SearchProperty";

        #endregion

        #region Class Public/Internal Properties (those that require custom logic and a property)

        /// <summary>
        /// Gets XML CLASS_NAME
        /// </summary>
        public override string ObjectClassName
        {
            // This name ties the class to its XML element, so changing the constant breaks reading
            // existing XML files.
            get { return CLASS_NAME; }
        }

		#endregion

		#region IScriptableObject Members

		/// <summary>
		/// This method creates the object unique key used in comparisions.
		/// </summary>
		public override void RebuildKey()
		{
			if (Parent != null)
			{
				// The key joins the parent key and Id, for example parent key T1 and Id 5 give
				// T1.5; RebuildKey has to run again after Id or Parent changes, or comparisons
				// keep the old key.
				key = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Parent.Key, id);
			}
			else
			{
				// Without a parent the key is just the Id, so two search properties with the same
				// Id and no parent get the same key.
				key = string.Format(CultureInfo.InvariantCulture, "{0}", id);
			}
		}

		#endregion

        #region Serialization/Deserialization

        #region class properties serialization/deserialization

        /// <summary>
        /// Gets/sets a value for the Id
        /// </summary>
        [XmlSerializable]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets/sets a value for the Guid
        /// </summary>
        [XmlSerializable]
        public Guid PropertyGuid
        {
            get { return propertyGuid; }
            set { propertyGuid = value; }
        }
        /// <summary>
        /// Gets/sets a value for the integer id
        /// </summary>
        [XmlSerializable]
        public int IntId
        {
            get { return intId; }
            set { intId = value; }
        }
        /// <summary>
        /// Gets/sets a value for the description
        /// </summary>
        [XmlSerializable]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        #endregion

        #endregion
    }
}
