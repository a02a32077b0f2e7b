using System;
using System.Globalization;
using SelsaRen.Common.SsisLoader.Properties;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Lists the packages held on a server; each kind of server reads them its own way.
    /// </summary>
    internal abstract class PackagesList
    {
        protected PackagesList(ServerConnection connection)
        {
            Connection = connection;
        }

        protected ServerConnection Connection { get; private set; }

        public abstract PackagesListItemList GetPackagesFromServer();

        public PackagesListItemList GetPackagesList()
        {
            try
            {
                return GetPackagesFromServer();
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (SsisPackageComparisonEngineException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, string.Format(CultureInfo.InvariantCulture, Resources.GETPACKAGESLISTERROR, Connection.ServerName), ex);
            }
        }
    }
}
