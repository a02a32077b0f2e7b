using System.Runtime.Serialization;

namespace SelsaRen.Common.MergeDiff.UI.Classes
{
    /// <summary>
    /// Key of a cached comparison result: the left and right file paths.
    /// </summary>
    [DataContract]
    public class CompareCacheKey
    {
        public CompareCacheKey(string leftFile, string rightFile)
        {
            LeftFile = leftFile;
            RightFile = rightFile;
        }

        [DataMember]
        public string LeftFile { get; private set; }

        [DataMember]
        public string RightFile { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as CompareCacheKey;
            return other != null && string.Equals(LeftFile, other.LeftFile) && string.Equals(RightFile, other.RightFile);
        }

        public override int GetHashCode()
        {
            return (LeftFile ?? string.Empty).GetHashCode() ^ ((RightFile ?? string.Empty).GetHashCode() * 31);
        }
    }
}
