using System;

namespace SelsaRen.Monitor.Shared
{
    /// <summary>
    /// Alert action tags and their string representation.
    /// Objects of this class cannot be created.
    /// </summary>
    public static class AlertActionTags
    {
        /// <summary>
        /// Get a string array of action tags.
        /// </summary>
        /// <returns>Return a string array of action tags.</returns>
        public static string[] ActionTags
        {
            get
            {
                // Each enum member name becomes a tag wrapped in percent signs: a member Foo
                // yields "%Foo%".
                var tags = Enum.GetNames(typeof(AlertActionTag));
                // A new array is built on every read, so callers may change it freely.
                var tagsWrap = new string[tags.Length];
                for (int i = 0; i < tags.Length; i++)
                {
                    tagsWrap[i] = $"%{tags[i]}%";
                }

                return tagsWrap;
            }
        }

        /// <summary>
        /// Get a string of all action tags.
        /// </summary>
        /// <returns>Return a string of all action tags.</returns>
        public static string GetActionTags()
        {
            // Tags are joined with ", " in enum declaration order.
            var tags = ActionTags;
            return String.Join(", ", tags);
        }
    }
}
