/*
 * Holds a few facts about one database: name, owner, system flag, compatibility level and offline
 * state, all set at construction, plus access and db-owner flags that stay false until set.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class ShortDatabaseInfo
    {
        public ShortDatabaseInfo(string name, string owner, bool isSystem, int compatibility, bool isOffline = false)
        {
            Name = name;
            Owner = owner;
            IsSystem = isSystem;
            Compatibility = compatibility;
            IsOffline = isOffline;
        }

        public int Compatibility { get; set; }

        public bool HasAccess { get; set; }

        public bool IsDbOwner { get; set; }

        public bool IsOffline { get; set; }

        public bool IsSystem { get; set; }

        public string Name { get; set; }

        public string Owner { get; set; }
    }
}
