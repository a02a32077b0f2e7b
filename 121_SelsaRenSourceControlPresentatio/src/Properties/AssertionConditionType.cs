// ReSharper disable All

namespace SelsaRen.SourceControl.Presentation.Properties
{
    /// <summary>
    /// Values are explicit, so reordering members keeps their numbers. IS_TRUE is 0, the default.
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>Вказує, що умова є правдивою значенням тіла.</summary>
        IS_TRUE = 0,
        /// <summary>Вказує, що умова є хибною значенням тіла.</summary>
        IS_FALSE = 1,
        /// <summary>Вказує, що умова є нульовим значенням тіла.</summary>
        IS_NULL = 2,
        /// <summary>Вказує, що значенням тіла є ненульове значення.</summary>
        IS_NOT_NULL = 3,
    }
}
