/*
 * Turns cursor or label declarations into hints, one per distinct name, and keeps existing hint
 * objects for names that remain. Update sorts and de-duplicates the names, then matches current
 * hints against them by binary search under a lock on Hints. It rebuilds the list and raises
 * Deleted and Added outside the lock; kept hints raise no event.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class DeclarationHintDataSource : CustomHintDataSourceWithLock
    {
        /// <summary>
        /// Chooses the hint class for new names. Any type other than Cursor or Label creates no new
        /// hints.
        /// </summary>
        private readonly HintType m_hintType;

        internal DeclarationHintDataSource(HintType type)
        {
            m_hintType = type;
        }

        internal void Update(IEnumerable<Declaration> cursors)
        {
            List<string> cursorNames = new List<string>();

            foreach (Declaration cursorDeclaration in cursors)
            {
                cursorNames.Add(cursorDeclaration.Name);
            }

            // Sorting puts duplicates side by side for the loop below, and BinarySearch later
            // requires a sorted list.
            cursorNames.Sort();

            // Remove consecutive duplicate names
            int i = 1;

            while (i < cursorNames.Count)
            {
                if (string.Equals(cursorNames[i - 1], cursorNames[i], StringComparison.Ordinal))
                {
                    cursorNames.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            List<IHint> deletedHints = new List<IHint>();
            List<IHint> modifiedHints = new List<IHint>();
            List<IHint> addedHints = new List<IHint>();

            lock (Hints)
            {
                // Update the original list
                foreach (IHint hint in Hints)
                {
                    // A matched name is removed so it is not added again, so a second hint with
                    // the same display name finds nothing and is deleted. Example: hints a and b
                    // with names b and c leave a deleted, b kept and c added.
                    int index = cursorNames.BinarySearch(hint.DisplayName);

                    if (index < 0)
                    {
                        deletedHints.Add(hint);
                    }
                    else
                    {
                        cursorNames.RemoveAt(index);
                        modifiedHints.Add(hint);
                    }
                }

                foreach (string name in cursorNames)
                {
                    if (m_hintType == HintType.Cursor)
                    {
                        addedHints.Add(new CursorHint(name, this));
                    }
                    else if (m_hintType == HintType.Label)
                    {
                        addedHints.Add(new LabelHint(name, this));
                    }
                }

                // Kept hints come first, then new ones.
                Hints.Clear();
                Hints.AddRange(modifiedHints);
                Hints.AddRange(addedHints);
            }

            // Generate events
            if (deletedHints.Count != 0)
            {
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, deletedHints));
            }

            if (addedHints.Count != 0)
            {
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, addedHints));
            }
        }
    }
}
