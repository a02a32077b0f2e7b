/*
 * Carries the availability group listener and replica host data as a data contract; a subclass
 * adds failover cluster replicas. The constructors copy their inputs instead of keeping the
 * caller's objects. ExistReplicas reports whether either replica list holds anything.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Ssc.Communication
{
    [DataContract]
    public class AlwaysOnData
    {
        public AlwaysOnData()
        {
        }

        public AlwaysOnData(HostInfo listener, List<HostInfo> replicas = null)
        {
            // Copies the listener through the HostInfo copy constructor, so listener must not be
            // null.
            AgListener = new HostInfo(listener);

            // A null replica list leaves Replicas null, and EmitDefaultValue then leaves it out of
            // the serialized data.
            if (replicas != null)
            {
                Replicas = new List<HostInfo>();

                foreach (var replica in replicas)
                {
                    Replicas.Add(new HostInfo(replica));
                }
            }
        }

        [DataMember(EmitDefaultValue = false)]
        public HostInfo AgListener { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<HostInfo> Replicas { get; set; }
    }

    [DataContract]
    public class AlwaysOnDataWithFCI : AlwaysOnData
    {
        public AlwaysOnDataWithFCI()
        {
        }

        public AlwaysOnDataWithFCI(HostInfo listener, List<HostInfo> replicas = null, List<SqlClusterData> fciReplicas = null) : base(listener, replicas)
        {
            if (fciReplicas != null)
            {
                FciReplicas = new List<SqlClusterData>();

                foreach (var replica in fciReplicas)
                {
                    FciReplicas.Add(new SqlClusterData(replica.ClusterName, replica.ClusterNodes));
                }
            }
        }

        /// <summary>
        /// Not a data member, so it is recomputed on each side. A null list counts as empty,
        /// because a null Count compared with 0 is false.
        /// </summary>
        public bool ExistReplicas
        {
            get
            {
                var existed = (Replicas?.Count > 0) || (FciReplicas?.Count > 0);

                return existed;
            }
        }

        [DataMember(EmitDefaultValue = false)]
        public List<SqlClusterData> FciReplicas { get; set; }
    }
}
