/*
 * Serializable holder for a list of filter conditions. Both factory methods return a new instance
 * with an empty list. The copy constructor copies each Condition through Condition's own copy
 * constructor and keeps their order, so adding to or removing from the copy's list does not change
 * the source's list.
 */
using SelsaRen.Audit.Shared.Alerts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Audit.Shared
{
    [Serializable]
    public class AuditingConfiguration
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public AuditingConfiguration()
        {
            FilterConditions = new List<Condition>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="other">cfg</param>
        public AuditingConfiguration(AuditingConfiguration other)
        {
            // other and other.FilterConditions must be non-null, or this line throws.
            FilterConditions = new List<Condition>(other.FilterConditions.Select(p => new Condition(p))); 
        }
        #endregion Constructors

        #region Public Properties

        public List<Condition> FilterConditions { get; set; }

        #endregion Public Properties

        #region Methods

        public static AuditingConfiguration CreateDefaultConfiguration()
        {
            return new AuditingConfiguration();
        }

        public static AuditingConfiguration CreateTamperedConfiguration()
        {
            return new AuditingConfiguration();
        }

        #endregion Methods
    }
}
