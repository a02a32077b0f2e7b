using System;
using System.Runtime.CompilerServices;

namespace SelsaRen.Refactor.Msvs
{
    /// <summary>
    /// Identifies a document open in the IDE.
    /// </summary>
    public class DocumentKey : IEquatable<DocumentKey>
    {
        /// <summary>
        /// The key only wraps the document and does not copy it; equality reads FullName when it is
        /// compared.
        /// </summary>
        internal DocumentKey(EnvDTE.Document document)
        {
            this.document = document;
        }

        /// <summary>
        /// The document of one of the entries being used to filter duplicates.
        /// </summary>
        public EnvDTE.Document Document
        {
            get { return this.document; }
        }

        #region Equality
        /// <summary>
        /// The hash code for this structure.
        /// </summary>
        /// <returns>The hash code for this structure.</returns>
        public override int GetHashCode()
        {
            // A constant hash puts every key in one bucket. It stays consistent with Equals, which
            // compares by FullName, but hashed lookups degrade to linear scans.
            return 0;
        }

        /// <summary>
        /// Indicates whether another instance of this structure is equal to this instance.
        /// </summary>
        /// <param name="other">The instance to compare to this instance.</param>
        /// <returns>True if the instances are equal; otherwise, false.</returns>
        public bool Equals(DocumentKey other)
        {
            // Keys match when they hold the same Document reference or when both documents have
            // the same FullName. Two null documents are equal. A null 'other' throws here.
            return (this.Document == other.Document)
                || (this.Document != null && other.Document != null && this.Document.FullName == other.Document.FullName);
        }

        /// <summary>
        /// Indicates whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="other">The object to compare to this instance.</param>
        /// <returns>True if the objects are equal; otherwise, false.</returns>
        public override bool Equals(object other)
        {
            DocumentKey otherDoc = other as DocumentKey;
            // Any object that is not a DocumentKey, including null, is unequal.
            return otherDoc != null && Equals(otherDoc);
        }
        #endregion

        #region Format
        /// <summary>
        /// Returns a string representing the object.
        /// </summary>
        /// <returns>A string representation of the object.</returns>
        public override string ToString()
        {
            // This throws if the key was built with a null document.
            return StringUtility.Format(
                "DocumentKey {0}",
                this.document.FullName);
        }
        #endregion

        private readonly EnvDTE.Document document;
    }
}
