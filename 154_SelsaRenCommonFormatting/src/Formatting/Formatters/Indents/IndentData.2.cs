/*
 * Holds the mutable state of one indent pass. It keeps a stack of indents changed by tags, a stack
 * of keyword sizes with one entry per open nonterminal level, a queue of deferred tasks, and a
 * count of active alignment scopes. The stack helpers clamp negative indents to zero and ignore
 * pops on an empty stack, so callers need no size checks.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class IndentData
    {
        #region Fields

        private readonly Stack<int> m_indents = new Stack<int>();
        private readonly Stack<int> m_keywords = new Stack<int>();
        /// <summary>
        /// Tasks are kept in the order they were added.
        /// </summary>
        private readonly Queue<PostProcessIndentTask> m_postIndentTasks = new Queue<PostProcessIndentTask>();
        /// <summary>
        /// A counter rather than a flag, so nested EnableAlign and DisableAlign pairs work.
        /// Alignment is on while the count is above zero.
        /// </summary>
        private int m_enableAlignCount;

        #endregion Fields


        #region Properties

        public Stack<int> Indents
        {
            get { return m_indents; }
        }

        public int LastKeywordSize
        {
            get { return GetCurrentIndent(m_keywords); }
        }

        public int CurrentIndent
        {
            get { return GetCurrentIndent(m_indents); }
        }

        public bool IsAlignEnabled
        {
            get { return m_enableAlignCount > 0; }
        }

        #endregion Properties


        #region Methods

        internal void AddPostIndentTask(PostProcessIndentTask task)
        {
            m_postIndentTasks.Enqueue(task);
        }

        /// <summary>
        /// Runs ordinary tasks first in queue order, then SamrtIndentPostIndentTask instances in
        /// their own relative order. Null entries are skipped, and the queue is empty afterwards.
        /// </summary>
        internal void ExecutePostIndentTasks(FormattingOptions options)
        {
            var smartTasks = new List<PostProcessIndentTask>();
            while (m_postIndentTasks.Count > 0)
            {
                var task = m_postIndentTasks.Dequeue();
                if (task != null)
                {
                    if (task is SamrtIndentPostIndentTask smartTask)

                    {
                        smartTasks.Add(smartTask);
                    }
                    else
                    {
                        task.Execute(options);
                    }
                }
            }

            foreach (var smartTask in smartTasks)
            {
                smartTask.Execute(options);
            }
        }

        /// <summary>
        /// An empty stack counts as indent 0.
        /// </summary>
        internal static int GetCurrentIndent(Stack<int> indents)
        {
            if (indents.Count > 0)
            {
                return indents.Peek();
            }

            return 0;
        }

        internal static void SetIndentToAlways(int indentValue, Stack<int> indents)
        {
            if (indentValue < 0)
            {
                indentValue = 0;
            }

            indents.Push(indentValue);
        }

        internal static void DecrementIndentAlways(Stack<int> indents)
        {
            if (indents.Count > 0)
            {
                indents.Pop();
            }
        }

        /// <summary>
        /// A new level starts with the enclosing level's keyword size, which is 0 at the outermost
        /// level.
        /// </summary>
        public void StartLevel()
        {
            var keywordIndent = GetCurrentIndent(m_keywords);
            SetIndentToAlways(keywordIndent, m_keywords);
        }

        public void FinishLevel()
        {
            DecrementIndentAlways(m_keywords);
        }

        /// <summary>
        /// Replaces only the innermost level's value. With no level open, the call does nothing.
        /// </summary>
        public void SetKeywordIndentSize(int size)
        {
            if (m_keywords.Count > 0)
            {
                m_keywords.Pop();
                m_keywords.Push(size);
            }
        }

        public void EnableAlign()
        {
            m_enableAlignCount++;
        }

        public void DisableAlign()
        {
            m_enableAlignCount--;
        }

        #endregion Methods

    }
}
