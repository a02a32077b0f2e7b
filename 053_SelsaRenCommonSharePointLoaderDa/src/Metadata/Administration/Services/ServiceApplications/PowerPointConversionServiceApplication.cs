/*
 * Holds PowerPoint conversion settings as unsigned integers. The constructor only passes the
 * wrapped object to IisWebServiceApplication and sets none of the values itself.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class PowerPointConversionServiceApplication : IisWebServiceApplication
    {
        public PowerPointConversionServiceApplication(object spObject) : base(spObject)
        {
        }

#region Properties

        public uint CacheExpirationPeriodInSeconds { get; internal set; }

        public uint MaximumConversionsPerWorker { get; internal set;}

        public uint WorkerKeepAliveTimeoutInSeconds { get; internal set;}

        public uint WorkerProcessCount { get; internal set;}

        public uint WorkerTimeoutInSeconds { get; internal set;}

#endregion       
    }
}
