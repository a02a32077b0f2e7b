/*
 * Holds the mutable state of one indent pass: a stack of keyword indents with one entry per open
 * nonterminal level, an align counter, and a queue of post-indent tasks. StartLevel pushes a copy
 * of the top keyword indent and FinishLevel pops it. As a result, SetKeywordIndentSize changes
 * only the innermost level, and the outer levels get their own value back when a level closes.
 * CurrentIndent reads the separate Indents stack, which this class itself never pushes to or pops.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class IndentData
    {
        public Stack<Int32> Indents { get; } = new Stack<int>();
        private readonly Stack<Int32> m_keywords = new Stack<int>();
        private readonly Queue<PostProcessIndentTask> m_postIndentTasks = new Queue<PostProcessIndentTask>();
        /// <summary>
        /// Nesting counter: each EnableAlign must be matched by a DisableAlign, and alignment is on
        /// while the count is positive.
        /// </summary>
        private Int32 m_enableAlignCount;

        public Int32 CurrentIndent
        {
            get { return GetCurrentIndent(Indents); }
        }

        public Boolean IsAlignEnabled
        {
            get { return m_enableAlignCount > 0; }
        }

        public Int32 LastKeywordSize
        {
            get { return GetCurrentIndent(m_keywords); }
        }

        public void DisableAlign()
        {
            m_enableAlignCount--;
        }

        public void EnableAlign()
        {
            m_enableAlignCount++;
        }

        public void FinishLevel()
        {
            DecrementIndentAlways(m_keywords);
        }

        public void SetKeywordIndentSize(Int32 size)
        {
            // With no level open, the size is silently dropped.
            if (m_keywords.Count > 0)
            {
                m_keywords.Pop();
                m_keywords.Push(size);
            }
        }
        public void StartLevel()
        {
            // A new level starts from its parent's keyword indent, or from 0 at the top.
            SetIndentToAlways(GetCurrentIndent(m_keywords), m_keywords);
        }

        internal void AddPostIndentTask(PostProcessIndentTask task)
        {
            this.m_postIndentTasks.Enqueue(task);
        }

        internal static void DecrementIndentAlways(Stack<Int32> indents)
        {
            if (indents.Count > 0)
            {
                indents.Pop();
            }
        }

        /// <summary>
        /// Tasks run in queue order, except SamrtIndentPostIndentTask instances, which wait until
        /// all other tasks have run; null entries are skipped.
        /// </summary>
        internal void ExecutePostIndentTasks(FormattingOptions options)
        {
            var deferredTasks = new List<PostProcessIndentTask>();
            while (this.m_postIndentTasks.Count > 0)
            {
                PostProcessIndentTask task = this.m_postIndentTasks.Dequeue();
                if (task != null)
                {
                    var deferredTask = task as SamrtIndentPostIndentTask;
                    if (deferredTask != null)
                    {
                        deferredTasks.Add(deferredTask);
                    }
                    else
                    {
                        task.Execute(options);
                    }
                }
            }

            foreach (PostProcessIndentTask deferredTask in deferredTasks)
            {
                deferredTask.Execute(options);
            }
        }

        internal static Int32 GetCurrentIndent(Stack<Int32> indents)
        {
            // An empty stack reads as indent 0.
            return indents.Count > 0 ? indents.Peek() : 0;
        }

        internal static void SetIndentToAlways(Int32 indentValue, Stack<Int32> indents)
        {
            // Negative indents are clamped to 0 before they are pushed.
            if (indentValue < 0)
            {
                indentValue = 0;
            }
            indents.Push(indentValue);
        }
    }
}
