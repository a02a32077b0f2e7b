/*
 * Message keyed by an instance id that carries lists of login, application and database names,
 * plus a connected flag.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommGetAllInstanceData : CommMessageBase
    {
        #region Constructors

        public CommGetAllInstanceData()
            : base()
        {

        }

        /// <summary>
        /// Only Id is set here. The three lists stay null and InstanceConnected stays false until
        /// they are filled in.
        /// </summary>
        public CommGetAllInstanceData(InstanceId id)
        {
            Id = id;
        }

        #endregion

        #region Public Properties

        public InstanceId Id { get; set; }

        public List<string> LoginNames { get; set; }

        public List<string> ApplicationNames { get; set; }

        public List<string> DatabaseNames { get; set; }

        public bool InstanceConnected { get; set; }

        #endregion
    }
}
