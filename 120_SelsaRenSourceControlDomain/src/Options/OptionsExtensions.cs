/*
 * Extension methods on the stored options. Unsafe decrypts, in place, each link password that is
 * marked as stored encrypted and returns the same options object. If one decrypt throws, a warning
 * is logged, links before it are already decrypted and links from it on keep their stored values.
 * Driver passes a link's connection info to SourceControlDriver.Driver.
 */
using System;
using System.Data.Common;
using System.Linq;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.SourceControl.Domain.Properties;

namespace SelsaRen.SourceControl.Domain.Options
{
    public static class OptionsExtensions
    {
        #region Public methods
        public static NewApplicationOptions Unsafe(this NewApplicationOptions options)
        {
            try
            {
                foreach (var info in options.LinksCollection.Links.Select(l => l.SourceControlConnectionInfo))
                {
                    if (info.StoreEncryptedPassword)
                    {
                        info.Password = Password.Decrypt(info.Password);
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Warning("Loading options failed with message: {0}", ex.Message);
            }
            return options;
        }

        /// <summary>
        /// The link's driver (SourceControlDriver.Driver over the link's connection).
        /// </summary>
        public static SelsaRen.Common.ISourceControl.ISourceControlCore Driver(this SourceControlConnectionInfo sourceControlConnectionInfo)
        {
            return SelsaRen.Common.SC.SourceControlDriver.Driver(sourceControlConnectionInfo);
        }
        #endregion
    }
}
