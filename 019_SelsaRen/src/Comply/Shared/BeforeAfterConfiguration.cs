/*
 * Groups an array of named databases, each holding an array of tables, with a list of Condition
 * filters into one serializable configuration. Only the database type is marked as a data
 * contract, and only for its two members.
 */
using SelsaRen.Comply.Shared.Alerts;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    public class BeforeAfterConfiguration
    {
        public BeforeAfterDatabase[] BeforeAfterDatabases
        {
            get;
            set;
        }

        public List<Condition> FilterConditions
        {
            get;
            set;
        }


        public BeforeAfterConfiguration()
        {
            FilterConditions = new List<Condition>();
        }

        /// <summary>
        /// The constructor only creates the filter list, so BeforeAfterDatabases stays null until
        /// set; GetEmpty also supplies a zero-length database array.
        /// </summary>
        public static BeforeAfterConfiguration GetEmpty()
        {
            return new BeforeAfterConfiguration()
            {
                BeforeAfterDatabases = new BeforeAfterDatabase[0],
            };
        }
    }

    [Serializable]
    [DataContract]
    public class BeforeAfterDatabase
    {
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public BeforeAfterTable[] Tables
        {
            get;
            set;
        }
    }
}
