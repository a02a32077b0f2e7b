/*
 * Dependency2 copies a Dependency into a graph node with Parents and Children sets. Reading
 * Children or Parents records this node and the direction on the server parser's LevelCollector,
 * and DependencyLevel and DependencyLevelTo ask that collector for levels, so these members need a
 * DatabaseInfo with a ServerParser attached.
 */
namespace SelsaRen.Common.Dependency
{
    using System;
    using System.Runtime.CompilerServices;

    public class Dependency2 : Dependency
    {
        private Dependency2Array m_children;

        private bool m_entered;

        private bool m_filled;

        private Dependency2Array m_parents;

        public Dependency2(Dependency dependency) : base(dependency, dependency.DependencyType, dependency.ObjectType, dependency.ScripterSqlObject)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException("dependency");
            }
            base.IsSystemObject = dependency.IsSystemObject;
        }

        public Dependency2Array Children
        {
            get
            {
                // Every read overwrites the collector's last-called node and direction, so the
                // order of reads matters to the collector.
                base.m_dbInfo.ServerParser.LevelCollector.LastCalled = this;
                base.m_dbInfo.ServerParser.LevelCollector.LastCalledIsParent = true;
                return this.m_children;
            }

            set
            {
                this.m_children = value;
            }
        }

        public int DependencyLevel
        {
            get
            {
                return base.m_dbInfo.ServerParser.LevelCollector.GetLevel(this);
            }
        }

        internal bool Entered
        {
            get
            {
                return this.m_entered;
            }

            set
            {
                this.m_entered = value;
            }
        }

        internal bool Filled
        {
            get
            {
                return this.m_filled;
            }

            set
            {
                this.m_filled = value;
            }
        }

        public Dependency2Array Parents
        {
            get
            {
                base.m_dbInfo.ServerParser.LevelCollector.LastCalled = this;
                base.m_dbInfo.ServerParser.LevelCollector.LastCalledIsParent = false;
                return this.m_parents;
            }

            set
            {
                this.m_parents = value;
            }
        }

        public int DependencyLevelTo(Dependency2 dependency)
        {
            // Delegates to the collector with both nodes.
            return base.m_dbInfo.ServerParser.LevelCollector.GetLevel(this, dependency);
        }
    }
}
