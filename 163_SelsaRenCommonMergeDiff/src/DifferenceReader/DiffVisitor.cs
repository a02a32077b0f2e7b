using System.Linq;
using System.Collections.Generic;
using SelsaRen.Common.Logging;
using System;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Groups consecutive changed lines into sections and finds the section at, after or before a
    /// given line index.
    /// </summary>
    public class DiffVisitor : IDiffVisitor
    {
        #region Fields

        private List<DiffSection> m_diffSections;

        #endregion Fields

        #region Constructors

        public DiffVisitor(List<ILineWrapper> diffList)
        {
            m_diffSections = CreateSectionFromDiffList(diffList);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns the first section whose StartLine..EndLine range, both ends inclusive, contains
        /// currentLine. It returns null if no section does.
        /// </summary>
        public DiffSection GetCurrentDiffBlock(int currentLine)
        {
            int firstIndex = 0;

            try
            {
                    firstIndex = m_diffSections.Select((v, i) => new { v, i })
                   .Where(pair => !(pair.v.StartLine > currentLine) &&
                                  !(pair.v.EndLine < currentLine))
                   .Select(pair => pair.i)
                   .First();
            }
            catch { return null; }

            return m_diffSections[firstIndex];
        }

        /// <summary>
        /// Returns the first section that starts after currentLine, or null. This relies on the
        /// sections being in ascending StartLine order, which the build loop guarantees.
        /// </summary>
        public DiffSection GetNextDiffBlock(int currentLine)
        {
            int firstIndex = 0;

            try
            {
                   firstIndex = m_diffSections.Select((v, i) => new { v, i })
                                  .Where(pair => pair.v.StartLine > currentLine)
                                  .Select(pair => pair.i)
                                  .First();
              }
            catch { return null; }

            return m_diffSections[firstIndex];
        }

        /// <summary>
        /// Returns the last section that starts before currentLine, or null when nothing precedes
        /// it.
        /// </summary>
        public DiffSection GetPrevDiffBlock(int currentLine)
        {
            int firstIndex = 0;

            try
            {
                firstIndex = m_diffSections.Select((v, i) => new { v, i })
                                  .Where(pair => pair.v.StartLine < currentLine)
                                  .Select(pair => pair.i)
                                  .Last();           
            }
            catch { return null; }

            return m_diffSections[firstIndex];
        }

        /// <summary>
        /// A section runs from the first changed or null line up to the line before the next
        /// unchanged line. For example, with lines 3, 4 and 5 changed and line 6 unchanged, the
        /// section is StartLine 3, EndLine 5. A block still open at the end of the list ends at
        /// the last line.
        /// </summary>
        private List<DiffSection> CreateSectionFromDiffList(List<ILineWrapper> diffList)
        {
            int i = 0;
            int count = 0;
            var sections = new List<DiffSection>();
            bool diffBlockFound = false;

            while (i < diffList.Count)
            {
                try
                {
                    var emptyLine = false;
                    // An empty line that sits between two changed lines is treated as changed, so
                    // the block does not split there. At i == 0 or at the last index there is no
                    // neighbour on one side, so the line is not treated as bridging.
                    emptyLine = i > 0 && i < diffList.Count - 1 && string.IsNullOrEmpty(diffList[i].Text) && diffList[i - 1].Differences != null && diffList[i - 1].Differences.Count > 0 && diffList[i + 1].Differences != null && diffList[i + 1].Differences.Count > 0 ? true : false;
                    // A line ends the open block only if it is not a null line, its Differences
                    // list is non-null and empty, and it is not an empty line bridging changes.
                    if (((!diffList[i].IsNullLine && diffList[i].Differences != null && diffList[i].Differences.Count == 0) && diffBlockFound == true && !emptyLine))
                    {
                        sections.Add(new DiffSection() { StartLine = i - count, EndLine = (i - 1) });
                        diffBlockFound = false;
                        count = 0;
                    }
                    else if ((diffList[i].IsNullLine || (diffList[i].Differences != null && diffList[i].Differences.Count > 0)) || emptyLine || (diffBlockFound && diffList[i].Differences == null))
                    {
                        diffBlockFound = true;
                        count++;
                    }

                    i++;
                }
                catch (Exception exception)
                {
                    Logger.Fatal("Exception thrown : {0} ", exception.ToString());
                    i++;
                }
            }
            if (diffBlockFound)
            {
                sections.Add(new DiffSection() { StartLine = diffList.Count - count, EndLine = diffList.Count - 1 });
            }
            return sections;
        }
        #endregion Methods
    }
}
