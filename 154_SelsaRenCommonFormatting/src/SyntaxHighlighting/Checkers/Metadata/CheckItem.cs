/*
 * Base for a metadata check tied to a span of text. Each item keeps a start and end Location,
 * collects the errors its subclass's Check finds, and orders itself so that sorted lists can find
 * it with BinarySearch. Items are ordered by start location, and a per-instance id breaks ties, so
 * two items starting at the same spot still compare unequal. When the text is edited,
 * UpdatePosition shifts the span and tells the owning collection whether the item should be
 * checked again.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    using System;
    using System.Collections.Generic;
    using Enum;
    using Refactoring.Helpers;
    using Common.Formatting.Metadata;

    abstract class CheckItem : IComparable<CheckItem>
    {
        /// <summary>
        /// Tie-breaker for CompareTo. Without it, items at the same BaseLocation would compare
        /// equal, so BinarySearch could match the wrong instance and AddItem would refuse the
        /// second item.
        /// </summary>
        private readonly UniqueId m_uniqueId = new UniqueId();

        internal Location BaseLocation { get; set; }

        internal Location EndLocation { get; set; }

        internal List<SyntaxError> Errors { get; } = new List<SyntaxError>();

        internal List<SyntaxError> TempErrors { get; } = new List<SyntaxError>();

        internal List<SyntaxError> VisibleErrors { get; } = new List<SyntaxError>();

        public int CompareTo(CheckItem other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // BaseLocation must be set on both items before they are compared or sorted.
            int res = BaseLocation.CompareTo(other.BaseLocation);

            if (res == 0)
            {
                res = m_uniqueId.CompareTo(other.m_uniqueId);
            }

            return res;
        }

        internal abstract CheckResult Check(MetadataHelper metadataHelper);

        /// <summary>
        /// An error already present is dropped, judged by SyntaxError's own equality, so reporting
        /// the same error twice keeps one entry.
        /// </summary>
        internal virtual void AddError(SyntaxError syntaxError)
        {
            if (!TempErrors.Contains(syntaxError))
            {
                TempErrors.Add(syntaxError);
            }
        }

        internal static void UpdateLocation(Location location, Location baseLocation)
        {
            location.Position -= baseLocation.Position;
            location.Line -= baseLocation.Line;

            if (location.Line == 0)
            {
                location.Column -= baseLocation.Column;
            }
        }
        /// <summary>
        /// Both ends are shifted first, and the tests then use the shifted locations. An insertion
        /// returns true when it starts at or before the item's end. A removal returns true when the
        /// item now starts at or after the removed range's end. Any other operation type changes
        /// nothing and returns false.
        /// </summary>
        internal virtual bool UpdatePosition(TextRange range)
        {
            switch (range.OperationType)
            {
                case OperationTypes.Add:
                    {
                        BaseLocation.Change(range);
                        EndLocation.Change(range);

                        if (range.Start.CompareTo(EndLocation) <= 0)
                        {
                            return true;
                        }

                        break;
                    }
                case OperationTypes.Remove:
                    {
                        BaseLocation.Change(range);
                        EndLocation.Change(range);

                        if (BaseLocation.CompareTo(range.End) >= 0)
                        {
                            return true;
                        }

                        break;
                    }
            }

            return false;
        }
    }
}
