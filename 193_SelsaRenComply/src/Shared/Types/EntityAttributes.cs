using System;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Names the manager and progress types that go with an entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EntityAttribute : Attribute
    {
        public EntityAttribute(Type managerType, Type progressType)
        {
            ManagerType = managerType;
            ProgressType = progressType;
        }

        public Type ManagerType { get; private set; }

        public Type ProgressType { get; private set; }
    }

    /// <summary>
    /// Names the type a binding list of this entity holds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BindingListAttribute : Attribute
    {
        public BindingListAttribute(Type itemType)
        {
            ItemType = itemType;
        }

        public Type ItemType { get; private set; }
    }

    /// <summary>
    /// Marks a property that is copied with the entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CopyAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a property that is not replicated with the entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NotReplicatedAttribute : Attribute
    {
    }

    public enum TrimValue
    {
        Both
    }

    /// <summary>
    /// Marks a string property whose value is trimmed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TrimAttribute : Attribute
    {
        public TrimAttribute(TrimValue value)
        {
            Value = value;
        }

        public TrimValue Value { get; private set; }
    }
}
