using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Filter
{
	/// <summary>
	/// Names of one kind (logins, applications, databases, client hosts) offered for a condition:
	/// the values given, and for databases those of the chosen server.
	/// </summary>
	public class ServerObjectBrowserControlViewModel : BaseViewModel<ServerObjectBrowserControlViewModel, MainViewModel>
	{
		private IEnumerable<InstanceName> m_servers;
		private InstanceName m_currentServerId;
		private IEnumerable<string> m_names;
		private readonly List<string> m_possibleValues;

		public ServerObjectBrowserControlViewModel(MainViewModel model, ObjectFilterType filterType, IEnumerable<string> possibleValues = null)
			: base(model)
		{
			FilterType = filterType;
			m_possibleValues = possibleValues == null ? new List<string>() : possibleValues.ToList();
			Names = m_possibleValues;
			Servers = model.AuditingServers.Select(p => p.ServerId.Name);

			Property(p => p.CurrentServerId).WhenChangedExecute(async (a, b) => { Names = await GetNames(); }, false);
		}

		public ObjectFilterType FilterType { get; private set; }

		public IEnumerable<InstanceName> Servers
		{
			get { return m_servers; }
			set { SetProperty(p => p.Servers, ref m_servers, value); }
		}

		public InstanceName CurrentServerId
		{
			get { return m_currentServerId; }
			set { SetProperty(p => p.CurrentServerId, ref m_currentServerId, value); }
		}

		public IEnumerable<string> Names
		{
			get { return m_names; }
			private set { SetProperty(p => p.Names, ref m_names, value); }
		}

		private async Task<IEnumerable<string>> GetNames()
		{
			if (FilterType != ObjectFilterType.Database || CurrentServerId == null)
				return m_possibleValues;

			var reply = await Task.Factory.StartNew(() => SendMessage(new CommRequestDatabaseList { Id = new InstanceId(CurrentServerId) }, 30000));
			return reply.Success ? m_possibleValues.Union(reply.Message.DatabaseNames).OrderBy(n => n).ToList() : m_possibleValues;
		}
	}
}
