/*
 * Process-wide holder for test state, currently a list of event entities, reached through a lazily
 * created shared instance. The constructor is public, so separate instances with their own lists
 * can also be made.
 */
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Shared.Tests
{
    public class ComplyTestContext
    {
        public static ComplyTestContext Instance
        {
            get
            {
                // Checks once without the lock for speed and again inside it, so two threads
                // racing on first access do not create two shared instances.
                if (s_instance == null)
                {
                    lock (s_sync)
                    {
                        if (s_instance == null)
                            s_instance = new ComplyTestContext();
                    }
                }

                return s_instance;
            }
        }

        public ComplyTestContext()
        {
            LoadedEventEntities = new List<EventEntity>();
        }

        /// <summary>
        /// The setter is private, so callers share and modify this one list rather than replacing
        /// it.
        /// </summary>
        public List<EventEntity> LoadedEventEntities { get; private set; }

        private static object s_sync = new object();
        private static ComplyTestContext s_instance = null;
    }
}
