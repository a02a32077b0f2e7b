/*
 * Holds the settings of a defragmentation policy template and sorts templates by Name. Each
 * Defines flag pairs with a nullable threshold or page limit. ToString returns Name, which is what
 * a list control shows.
 */
using SelsaRen.Defrag.UI.ViewModels;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Policy template class
    /// </summary>
    public class PolicyTemplate : System.IComparable<PolicyTemplate>
    {
        public PolicyTemplate()
        {
            
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public RebuildStat RebuildType { get; set; }
        public int ReorganizeFragmentationThreshold { get; set; }
        public int RebuildFragmentationThreshold { get; set; }
        public ScanDensity ScanDensity { get; set; }
        /// <summary>
        /// Each Defines flag pairs with the nullable value after it; nothing in this class keeps
        /// the two in step.
        /// </summary>
        public bool DefinesProcessorLoadThreshold { get; set; }
        public int? ProcessorLoadThreshold { get; set; }
        public bool DefinesMemoryUsageThreshold { get; set; }
        public int? MemoryUsageThreshold { get; set; }
        public bool DefinesHardDiskUsageThreshold { get; set; }

        public int? HardDiskUsageThreshold { get; set; }

        public bool DefinesPageDensityThreshold { get; set; }
        public int? PageDensityThreshold { get; set; }
        public bool DefinesMinPages { get; set; }
        public int? MinPages { get; set; }
        public bool DefinesMaxPages { get; set; }
        public int? MaxPages { get; set; }
        public bool DefinesPercentOfIndexes { get; set; }
        public int? PercentOfIndexes { get; set; }
        /// <summary>
        /// Set to tell templates created by a user apart from the others.
        /// </summary>
        public bool UserTemplate { get; set; }
        
        public bool NeedToRebuild { get; set; }
        
        public bool NeedToReorganize { get; set; }
        
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Culture-sensitive comparison of names. This Name and other must not be null, since
        /// either would throw a NullReferenceException.
        /// </summary>
        public int CompareTo(PolicyTemplate other)
        {
            return Name.CompareTo(other.Name);
        }
    }
}
