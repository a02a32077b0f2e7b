/*
 * Message naming a database on an instance and carrying a list of schema names. With only a
 * parameterless constructor, every value is set through its property.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommGetSchemaNamesMessage : CommMessageBase
    {
        #region Constructors

        public CommGetSchemaNamesMessage()
            : base()
        {

        }

        #endregion

        #region Public Properties

        public string DatabaseName { get; set; }

        public InstanceId Id { get; set; }
                
        public List<string> SchemaNames { get; set; }

        #endregion
    }
}
