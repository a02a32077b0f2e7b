using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Comments list
    /// </summary>
    internal class TechnicalCommentsList
    {
        /// <summary>
        /// Comment object
        /// </summary>
        private class CommentItem
        {
            /// <summary>
            /// Object location
            /// </summary>
            internal readonly Location location;
            
            /// <summary>
            /// Comment
            /// </summary>
            internal readonly string comment;

            /// <summary>
            /// Class constructor
            /// </summary>
            /// <param name="location"></param>
            /// <param name="comment"></param>
            internal CommentItem(Location location, string comment)
            {
                this.location = location;
                this.comment = comment;
            }
        }

        /// <summary>
        /// Objects Reference
        /// </summary>
        private readonly DatabaseInfo dbInfo;

        /// <summary>
        /// Base location
        /// </summary>
        private int baseLocation;

        /// <summary>
        /// Renamed objects collection
        /// </summary>
        private readonly Dictionary<ObjectRef, ObjectRef> renamedObjects = new Dictionary<ObjectRef, ObjectRef>();

        /// <summary>
        /// Comment list
        /// </summary>
        private readonly List<CommentItem> comments = new List<CommentItem>();

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="dbInfo">Objects reference</param>
        internal TechnicalCommentsList(DatabaseInfo dbInfo)
        {
            this.dbInfo = dbInfo;
            baseLocation = 0;
        }

        /// <summary>
        /// Increment base location
        /// </summary>
        /// <param name="value"></param>
        internal void IncrementBaseLocation(int value)
        {
            // Stored comments and looked-up locations both add this offset, so it must be raised
            // before handling the next batch of text. ClearComments leaves it unchanged.
            baseLocation += value;
        }

        /// <summary>
        /// Adds comment
        /// </summary>
        /// <param name="comment">Comment value</param>
        /// <param name="location">Comment location</param>
        internal void AddComments(string comment, Location location)
        {
            // Comments without the marker are dropped without any error.
            if (comment.StartsWith("/*@@objectName:", StringComparison.OrdinalIgnoreCase))
            {
                comment = comment.Remove(0, 15);
                comment = comment.Remove(comment.Length - 2, 2);
                comment = comment.Replace("$]*", "/*").Replace("*]$", "*/");
                ObjectRef objectReference = dbInfo.CreateObjectRef(comment);
                // When a database part was parsed, that part and its quoting move into the schema
                // slot and the database is cleared, so the stored name never has a database part.
                if (objectReference.IsParsedDatabaseName)
                {
                    objectReference.SchemaName = objectReference.DatabaseName;
                    objectReference.SchemaQuoteType = objectReference.DatabaseQuoteType;
                    objectReference.DatabaseName = string.Empty;
                    objectReference.DatabaseQuoteType = QuoteType.None;
                }
                // The stored text is the re-rendered name, not the raw comment, so RemoveComment
                // must be given this form.
                comment = objectReference.GetText();
                // Only the line is shifted; position and column keep their original values.
                comments.Add(new CommentItem(new Location(location.Position,
                    location.Line + baseLocation, location.Column), comment));
            }
        }

        /// <summary>
        /// Process the SQL object name for creation
        /// </summary>
        /// <param name="sourceName">Source object name</param>
        /// <param name="location">Object location</param>
        /// <returns></returns>
        internal ObjectRef ProcessNameForCreate(ObjectRef sourceName, Location location)
        {
            // Shifted in the same way as the stored comments so both use the same line numbering.
            location = new Location(location.Position,
                location.Line + baseLocation, location.Column);
            CommentItem comItem = GetComment(location);
            if (comItem != null)
            {
                var news = dbInfo.CreateObjectRefWithDefault(comItem.comment);
                // Only real renames are recorded, and a second rename of the same source replaces
                // the first.
                if (!news.Equals(sourceName))
                {
                    if (renamedObjects.ContainsKey(sourceName))
                    {
                        renamedObjects[sourceName] = news;
                    }
                    else
                    {
                        renamedObjects.Add(sourceName, news);
                    }
                }
                // Returned even when it equals sourceName; null means no comment applied to this
                // location.
                return news;
            }
            return null;
        }

        /// <summary>
        /// Alters the database object
        /// </summary>
        /// <param name="sourceName">Source object name</param>
        /// <returns></returns>
        internal ObjectRef ProcessNameForAlter(ObjectRef sourceName)
        {
            ObjectRef objRef;
            // A name that was never renamed passes through unchanged.
            if (!renamedObjects.TryGetValue(sourceName, out objRef))
            {
                objRef = sourceName;
            }
            return objRef;
        }

        /// <summary>
        /// Clears comments
        /// </summary>
        internal void ClearComments()
        {
            comments.Clear();
        }

        /// <summary>
        /// Removes comment
        /// </summary>
        /// <param name="comment"></param>
        internal void RemoveComment(string comment)
        {
            for (int i = 0; i < comments.Count; ++i)
            {
                // Exact, case-sensitive match, and only the first equal entry is removed.
                if (comments[i].comment.Equals(comment))
                {
                    comments.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Gets comment from location
        /// </summary>
        /// <param name="location">Source object location</param>
        /// <returns></returns>
        private CommentItem GetComment(Location location)
        {
            int commentsCount = 0;
            for (; commentsCount < comments.Count; ++commentsCount)
            {
                if (location.Line < comments[commentsCount].location.Line)
                {
                    break;
                }
            }
            --commentsCount;
            CommentItem result = null;
            if (commentsCount >= 0)
            {
                result = comments[commentsCount];
                // Earlier comments are discarded too, since later locations are expected to lie at
                // or beyond this one.
                comments.RemoveRange(0, commentsCount + 1);
            }
            return result;
        }
    }
}
