using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Reports
{
    /// <summary>
    /// The console's data sources (006) are the central's: each knows the central it belongs to.
    /// </summary>
    public partial class DataSourceViewModel
    {
        public DataSourceViewModel(DataSource dataSource, InstanceName centralInstance) : this(dataSource)
        {
            CentralInstance = centralInstance;
        }

        public InstanceName CentralInstance { get; set; }
    }
}
