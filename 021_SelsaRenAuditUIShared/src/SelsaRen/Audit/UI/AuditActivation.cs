/*
 * Extends the base activation manager for the Audit product using the shared Communication
 * channel. It counts audited instances from the configuration list and reads activation info by
 * sending a CommCheckActivation message. New activation data is written with the same message
 * type, and local state is refreshed only when that reply succeeds.
 */
using System.Collections.Generic;
using SelsaRen.Activation;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.UI.Shared;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Common.Logging;
using Version = System.Version;
using System.Linq;
using System;

namespace SelsaRen.Audit.UI
{
    public class AuditActivation : SelsaRen.Activation.ActivationManager
    {
        public AuditActivation()
            :base(SelsaRenProducts.Audit2014, true)
        {
            Refresh();
        }

        public int MinorVersion
        {
            get
            {
                var ver = new Version(System.Windows.Forms.Application.ProductVersion);
                return ver.Minor;
            }
        }

        public int NumberOfAuditedInstances
        {
            get
            {
                List<ConfigurationInfo> configurations = Communication.Instance.GetConfigurations();

                if (configurations == null)
                {
                    return 0; 
                }

                // Only non-central configurations count. Standalone ones count one each, and
                // clustered ones are grouped by cluster name so each cluster counts once. Example:
                // three standalone, two nodes of cluster A and one of cluster B give 3 + 2 = 5.
                int nonClusterConfigrations = configurations.FindAll(p => p.SessionInfo.IsCentral == false && p.SessionInfo.Name.IsCluster == false).Count;
                int clusterConfigrations = configurations.FindAll(p => p.SessionInfo.IsCentral == false && p.SessionInfo.Name.IsCluster).GroupBy(p => p.SessionInfo.Name.ClusterName).Count();

                return nonClusterConfigrations + clusterConfigrations;
            }
        }

        /// <summary>
        ///Returns activation info from the audited instance
        /// </summary>
        public override SelsaRen.Activation.ActivationInfo GetActivationInfo()
		{
			try
			{
			    var message = new CommCheckActivation();
                ReplyMessage<CommCheckActivation> reply = Communication.Instance.SendMessage(message, 30000);

                int messageRetries = 60000;
                int messageTimeout = 0;

                // The same request is resent, each time with a 30000 timeout, while the reply has
                // no Info, up to 60000 extra attempts. Any exception is logged and an empty
                // ActivationInfo is returned.
                while (reply.Message.Info == null && messageTimeout < messageRetries)
                {
                    reply = Communication.Instance.SendMessage(message, 30000);
                    messageTimeout++;
                }

                if (reply.Success)
					return reply.Message.Info;
			}
			catch (Exception e)
			{
				Logger.Exception(e);
			}

			return new SelsaRen.Activation.ActivationInfo();
		}

        /// <summary>
        ///Writes activation information 
        /// </summary>
        public override void WriteActivationInformation(string activationData)
        {
            var message = new CommCheckActivation(activationData);
            var reply = Communication.Instance.SendMessage(message, 30000);

            // A failed reply leaves state unchanged, and no exception is caught here.
            if (reply.Success)
                Refresh();
        }
    }
}
