/*
 * Builds a PolicyTask for a given policy id. Every task gets the same data context factory and SQL
 * service, and builds its own default executor from them.
 */
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Agent.TSQL;

namespace SelsaRen.Defrag.Agent
{
    internal class PolicyTaskFactory : IPolicyTaskFactory
    {
        private readonly IDataContextFactory m_dataContextFactory;
        private readonly ISqlService m_sqlService;

        public PolicyTaskFactory(IDataContextFactory dataContextFactory, ISqlService sqlService)
        {
            m_dataContextFactory = dataContextFactory;
            m_sqlService = sqlService;
        }

        public PolicyTask Create(int policyId)
        {
            return new PolicyTask(policyId, m_dataContextFactory, m_sqlService);
        }
    }
}
