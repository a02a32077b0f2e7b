using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Dependency.Internal
{
    internal class TechnicalCommentsList
    {
        private readonly List<CommentItem> comments = new List<CommentItem>();
        private readonly DatabaseInfo dbInfo;
        private readonly Dictionary<ObjectRef, ObjectRef> renamedObjects = new Dictionary<ObjectRef, ObjectRef>();
        private int baseLocation;

        internal TechnicalCommentsList(DatabaseInfo dbInfo)
        {
            this.dbInfo = dbInfo;
            baseLocation = 0;
        }

        internal void AddComments(string comment, Location location)
        {
            if (comment.StartsWith("/*@@objectName:", StringComparison.OrdinalIgnoreCase))
            {
                comment = comment.Remove(0, "/*@@objectName:".Length);
                comment = comment.Remove(comment.Length - 2, 2);
                comment = comment.Replace("$]*", "/*").Replace("*]$", "*/");
                var objectRef = dbInfo.CreateObjectRef(comment);
                // A name parsed with a database part is shifted down one level: its database part
                // becomes the schema, and the database part is cleared.
                if (objectRef.IsParsedDatabaseName)
                {
                    objectRef.SchemaName = objectRef.DatabaseName;
                    objectRef.SchemaQuoteType = objectRef.DatabaseQuoteType;
                    objectRef.DatabaseName = string.Empty;
                    objectRef.DatabaseQuoteType = QuoteType.None;
                }
                comment = objectRef.GetText();
                comments.Add(new CommentItem(new Location(location.Position, location.Line + baseLocation, location.Column), comment));
            }
        }

        internal void ClearComments()
        {
            comments.Clear();
        }

        internal void IncrementBaseLocation(int value)
        {
            baseLocation += value;
        }

        internal ObjectRef ProcessNameForAlter(ObjectRef sourceName)
        {
            ObjectRef result;
            if (!renamedObjects.TryGetValue(sourceName, out result))
            {
                result = sourceName;
            }
            return result;
        }

        internal ObjectRef ProcessNameForCreate(ObjectRef sourceName, Location location)
        {
            // Adds the same baseLocation offset used when comments were stored, so both lines are
            // compared in one numbering.
            location = new Location(location.Position, location.Line + baseLocation, location.Column);

            CommentItem commentItem = GetComment(location);
            if (commentItem != null)
            {
                var res = dbInfo.CreateObjectRefWithDefault(commentItem.comment);
                if (!res.Equals(sourceName))
                {
                    if (renamedObjects.ContainsKey(sourceName))
                    {
                        renamedObjects[sourceName] = res;
                    }
                    else
                    {
                        renamedObjects.Add(sourceName, res);
                    }
                }
                return res;
            }
            return null;
        }

        internal void RemoveComment(string comment)
        {
            for (int index = 0; index < comments.Count; index++)
            {
                if (comments[index].comment.Equals(comment))
                {
                    comments.RemoveAt(index);
                    break;
                }
            }
        }

        private CommentItem GetComment(Location location)
        {
            int index = 0;
            for (; index < comments.Count; index++)
            {
                if (location.Line < comments[index].location.Line)
                    break;
            }
            index--;
            CommentItem result = null;
            if(index >= 0)
            {
                result = comments[index];
                comments.RemoveRange(0, index + 1);
            }
            return result;
        }

        private class CommentItem
        {
            internal readonly string comment;
            internal readonly Location location;

            internal CommentItem(Location location, string comment)
            {
                this.location = location;
                this.comment = comment;
            }
        }
    }
}
