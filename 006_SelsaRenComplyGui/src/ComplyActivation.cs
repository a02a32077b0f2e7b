using System;
using System.Linq;
using SelsaRen.Activation;
using SelsaRen.Comply.Gui.Alerting.Models.Base;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// The product's licence as the central holds it: the console reads and writes it through the central
    /// (CommCheckActivation), and counts the instances it audits against the licences.
    /// </summary>
    public class ComplyActivation : ActivationManager
    {
        private readonly MainViewModel m_model;

        public ComplyActivation(MainViewModel model)
            : base(SelsaRenProducts.Comply2014, true)
        {
            m_model = model;
            Refresh();
        }

        /// <summary>
        /// Each audited instance counts once, a cluster's instances once per cluster.
        /// </summary>
        public int NumberOfAuditedInstances
        {
            get
            {
                var names = m_model.AuditingServers.Select(s => s.ServerId.Name).ToList();
                return names.Count(n => !n.IsCluster) + names.Where(n => n.IsCluster).Select(n => n.ClusterName).Distinct().Count();
            }
        }

        /// <summary>
        /// The central's activation info (empty when the central can't be asked).
        /// </summary>
        public override ActivationInfo GetActivationInfo()
        {
            try
            {
                var reply = new BaseCommunicationViewModel().SendMessage(new CommCheckActivation(), 30000);
                if (reply.Success && reply.Message.Info != null)
                {
                    return reply.Message.Info;
                }
            }
            catch (Exception e)
            {
                LogHelper.Log(e, "Error reading the activation from the central");
            }

            return new ActivationInfo();
        }

        /// <summary>
        /// The central activates with the data given.
        /// </summary>
        public override void WriteActivationInformation(string activationData)
        {
            var reply = new BaseCommunicationViewModel().SendMessage(new CommCheckActivation(activationData), 30000);
            if (reply.Success)
            {
                Refresh();
            }
        }
    }
}
