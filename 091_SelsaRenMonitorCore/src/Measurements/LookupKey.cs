/*
 * Value-equality key pairing a name with an integer type code, for use in hashed lookups.
 */
using System;

namespace SelsaRen.Monitor.Core.Measurements
{
    class LookupKey : IEquatable<LookupKey>
    {
        public string Name { get; set; }
        private int Type { get; set; }

        public LookupKey(string name, int type)
        {
            Name = name;
            Type = type;
        }

        internal enum LookupType
        {
            Unknown, HostName, LoginName, ApplicationName
        }

        public bool Equals(LookupKey other)
        {
            if (other == null)
                return false;

            return Name == other.Name
                && Type == other.Type;
        }

        public override int GetHashCode()
        {
            // Adds the type code to the name's hash, so keys that are equal by Equals always hash
            // alike.
            return Name.GetHashCode() + Type;
        }
    }
}
