using System;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Identifies one selected object: its key, name and owner. Selections are sorted and looked up by it.
    /// </summary>
    [Serializable]
    public class ObjectIdent : IComparable<ObjectIdent>, IComparable
    {
        public ObjectIdent(string key, string name)
            : this(key, name, string.Empty)
        {
        }

        public ObjectIdent(string key, string name, string owner)
        {
            Key = key ?? string.Empty;
            Name = name ?? string.Empty;
            Owner = owner ?? string.Empty;
        }

        public string Key { get; private set; }

        public string Name { get; private set; }

        public string Owner { get; private set; }

        public int CompareTo(ObjectIdent other)
        {
            if (other == null)
                return 1;
            int result = string.CompareOrdinal(Key, other.Key);
            if (result == 0)
                result = string.CompareOrdinal(Name, other.Name);
            if (result == 0)
                result = string.CompareOrdinal(Owner, other.Owner);
            return result;
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo(obj as ObjectIdent);
        }

        public override bool Equals(object obj)
        {
            return CompareTo(obj as ObjectIdent) == 0;
        }

        public override int GetHashCode()
        {
            return (Key + "\0" + Name + "\0" + Owner).GetHashCode();
        }

        public override string ToString()
        {
            return Key;
        }
    }
}
