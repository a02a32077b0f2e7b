/*
 * Tracks, per thread, how deep the page being generated sits in the output directories and turns
 * that depth into ../ prefixes. Instance gives each managed thread its own object, made on first
 * access; Enter and Leave raise and lower the depth in matched pairs, GetNestedPath reads it, and
 * Reset drops every thread's object.
 */
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Classes
{
	public class HtmlFilesRelations
	{
		/// <summary>
		/// New objects take the current default, so changing DefaultNestingLevel affects only
		/// objects created afterwards, such as after Reset.
		/// </summary>
		public DirNestingLevel DirNesting { get; set; } = DefaultNestingLevel;

		private static DirNestingLevel s_defaultNestingLevel = DirNestingLevel.Root;
		public static DirNestingLevel DefaultNestingLevel
		{
			get => s_defaultNestingLevel;
			set => s_defaultNestingLevel = value;
		}

		private static readonly Dictionary<int, HtmlFilesRelations> s_instances = new Dictionary<int, HtmlFilesRelations>();

		private static readonly object s_lockObject = new object();

		public static HtmlFilesRelations Instance
		{
			get
			{
				if (s_instances.ContainsKey(Thread.CurrentThread.ManagedThreadId))
				{
					return s_instances[Thread.CurrentThread.ManagedThreadId];
				}
				lock (s_lockObject)
				{
					HtmlFilesRelations res = new HtmlFilesRelations();
					s_instances.Add(Thread.CurrentThread.ManagedThreadId, res);
					return res;
				}
			}
		}

		public void Enter()
		{
			// Stepping up from None skips a level, landing two levels up.
			if (DirNesting == DirNestingLevel.None)
			{
				DirNesting += 1;
			}
			DirNesting += 1;
		}

		public string GetNestedPath(string path)
		{
			DirNestingLevel myDirNesting = DirNesting;
			StringBuilder res = new StringBuilder(path);
			// One ../ is prepended per level above None.
			for (; myDirNesting > DirNestingLevel.None; myDirNesting -= 1)
			{
				res.Insert(0, "../");
			}
			return res.ToString();
		}

		public void Leave()
		{
			// Leaving from Server steps down two levels instead of one.
			if (DirNesting == DirNestingLevel.Server)
			{
				DirNesting -= 1;
			}
			DirNesting -= 1;
		}

		public static void Reset()
		{
			lock (s_lockObject)
			{
				s_instances.Clear();
			}
		}
	}
}
