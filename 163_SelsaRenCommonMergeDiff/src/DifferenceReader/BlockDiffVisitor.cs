using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Difference sections taken from merge blocks: each block is one section, from its first to its last line.
    /// </summary>
    public class BlockDiffVisitor : IDiffVisitor
    {
        private readonly List<DiffSection> m_diffSections;

        public BlockDiffVisitor(IEnumerable<IMergeBlock> mergeBlocks)
        {
            m_diffSections = (mergeBlocks ?? Enumerable.Empty<IMergeBlock>())
                .Where(block => block.Lines != null && block.Lines.Count > 0)
                .Select(block => new DiffSection { StartLine = block.Lines.Min(l => l.Index), EndLine = block.Lines.Max(l => l.Index) })
                .OrderBy(section => section.StartLine)
                .ToList();
        }

        public DiffSection GetCurrentDiffBlock(int currentLine)
        {
            return m_diffSections.FirstOrDefault(section => section.StartLine <= currentLine && section.EndLine >= currentLine);
        }

        public DiffSection GetNextDiffBlock(int currentLine)
        {
            return m_diffSections.FirstOrDefault(section => section.StartLine > currentLine);
        }

        public DiffSection GetPrevDiffBlock(int currentLine)
        {
            return m_diffSections.LastOrDefault(section => section.StartLine < currentLine);
        }
    }
}
