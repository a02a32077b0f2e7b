/*
 * Reports whether an operation is allowed, together with exception details and a server version
 * name, as a data contract.
 */
using System.Runtime.Serialization;

namespace SelsaRen.Ssc.Communication
{
    [DataContract]
    public class MvoInfo
    {
        /// <summary>
        /// The initializer runs only for newly constructed objects; deserialization skips it, so an
        /// omitted false value reads back as false.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool Allowed { get; set; } = true;

        public MvoInfo()
        {
        }

        [DataMember(EmitDefaultValue = false)]
        public string ExceptionMessage { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsMvoException { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ServerVersionName { get; set; }

    }
}
