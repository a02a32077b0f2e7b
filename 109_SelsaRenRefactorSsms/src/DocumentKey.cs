/*
 * Wraps an EnvDTE Document so it can serve as a dictionary or set key: two keys are equal when
 * they hold the same Document object, or two non-null documents with the same FullName.
 */
using System;
using EnvDTE;

namespace SelsaRen.Refactor.Ssms
{
    internal class DocumentKey : IEquatable<DocumentKey>, IEquatable<object>
    {
        private readonly Document document;

        internal DocumentKey(Document document)
        {
            this.document = document;
        }

        public Document Document
        {
            get { return document; }
        }

        public override int GetHashCode()
        {
            // A constant hash stays consistent with the FullName-based equality. Every key shares
            // one bucket, so Equals alone decides matches.
            return 0;
        }

        public bool Equals(DocumentKey other)
        {
            return Document == other.Document ||
                   (Document != null && other.Document != null &&
                    Document.FullName == other.Document.FullName);
        }

        public override bool Equals(object other)
        {
            DocumentKey documentKey = other as DocumentKey;
            return documentKey != null && Equals(documentKey);
        }

        public override string ToString()
        {
            return StringUtility.Format("DocumentKey {0}", document.FullName);
        }
    }
}
