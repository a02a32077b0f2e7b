// Stand-in for p4api.net (Perforce client library, not served). No Perforce server can be had here:
// every call that would reach one refuses with a P4Exception.
using System;
using System.Collections.Generic;

namespace Perforce.P4
{
	public class P4Exception : Exception
	{
		public P4Exception(string message) : base(message)
		{
		}

		internal static P4Exception NoServer(string address)
		{
			return new P4Exception(string.Format("Connect to server failed; check $P4PORT. No Perforce server can be reached at '{0}' from this stand-in.", address));
		}
	}

	public class ServerAddress
	{
		public ServerAddress(string uri)
		{
			Uri = uri;
		}

		public string Uri { get; private set; }

		public override string ToString()
		{
			return Uri;
		}
	}

	public class Server
	{
		public Server(ServerAddress address)
		{
			Address = address;
		}

		public ServerAddress Address { get; private set; }
	}

	public class P4Server : IDisposable
	{
		private readonly string m_server;

		public P4Server(string server, string user, string password, string workspace)
		{
			m_server = server;
			User = user;
			Client = workspace;
		}

		public string User { get; set; }
		public string Client { get; set; }

		public bool RunCommand(string command, uint commandId, bool tagged, string[] arguments, int argumentCount)
		{
			throw P4Exception.NoServer(m_server);
		}

		public string GetTextResults(uint commandId)
		{
			throw P4Exception.NoServer(m_server);
		}

		public void Dispose()
		{
		}
	}

	public class Connection
	{
		private readonly Server m_server;

		internal Connection(Server server)
		{
			m_server = server;
		}

		public Client Client { get; set; }
		public string UserName { get; set; }
		public string CurrentWorkingDirectory { get; set; }

		private P4Exception Refuse()
		{
			return P4Exception.NoServer(m_server.Address == null ? string.Empty : m_server.Address.Uri);
		}

		public bool Connect(Options options)
		{
			throw Refuse();
		}

		public bool TrustAndConnect(Options options, string trustFlag, string fingerprint)
		{
			throw Refuse();
		}

		public Credential Login(string password)
		{
			throw Refuse();
		}

		public bool Logout(Options options)
		{
			throw Refuse();
		}

		public bool Disconnect()
		{
			return true;
		}

		public P4Command CreateCommand(string command, bool tagged, params string[] arguments)
		{
			return new P4Command(this, command, arguments);
		}

		internal P4Exception RefuseCommand()
		{
			return Refuse();
		}
	}

	public class Credential
	{
	}

	public class P4Command
	{
		private readonly Connection m_connection;

		internal P4Command(Connection connection, string command, string[] arguments)
		{
			m_connection = connection;
			Command = command;
			Arguments = arguments;
		}

		public string Command { get; private set; }
		public string[] Arguments { get; private set; }
		public Connection Connection => m_connection;

		public P4CommandResult Run()
		{
			throw m_connection.RefuseCommand();
		}
	}

	public class P4CommandResult
	{
		public bool Success { get; set; }
		public P4ClientErrorList ErrorList { get; set; }
	}

	public class P4ClientErrorList : List<string>
	{
		public static explicit operator string[](P4ClientErrorList list)
		{
			return list == null ? new string[0] : list.ToArray();
		}
	}

	public class Repository : IDisposable
	{
		public Repository(Server server) : this(server, false)
		{
		}

		public Repository(Server server, bool useExistingConnection)
		{
			Server = server;
			Connection = new Connection(server);
		}

		public Server Server { get; private set; }
		public Connection Connection { get; private set; }

		internal P4Exception Refuse()
		{
			return P4Exception.NoServer(Server.Address == null ? string.Empty : Server.Address.Uri);
		}

		public void Dispose()
		{
		}

		public IList<Client> GetClients(Options options) { throw Refuse(); }
		public Client CreateClient(Client client) { throw Refuse(); }
		public void DeleteClient(Client client, Options options) { throw Refuse(); }
		public IList<Depot> GetDepots() { throw Refuse(); }
		public Depot CreateDepot(Depot depot) { throw Refuse(); }
		public Depot CreateDepot(Depot depot, Options options) { throw Refuse(); }
		public IList<string> GetDepotDirs(Options options, params string[] dirs) { throw Refuse(); }
		public IList<FileSpec> GetDepotFiles(IList<FileSpec> files, Options options) { throw Refuse(); }
		public IList<string> GetFileContents(Options options, params FileSpec[] files) { throw Refuse(); }
		public IList<FileHistory> GetFileHistory(Options options, params FileSpec[] files) { throw Refuse(); }
		public IList<FileMetaData> GetFileMetaData(IList<FileSpec> files, Options options) { throw Refuse(); }
		public IList<File> GetOpenedFiles(IList<FileSpec> files, Options options) { throw Refuse(); }
		public IList<File> GetFiles(Options options, params FileSpec[] files) { throw Refuse(); }
		public Changelist GetChangelist(int id) { throw Refuse(); }
		public Changelist NewChangelist() { throw Refuse(); }
		public Client GetClient(string name) { throw Refuse(); }
		public IList<Changelist> GetChangelists(Options options, params FileSpec[] files) { throw Refuse(); }
		public Changelist CreateChangelist(Changelist changelist) { throw Refuse(); }
		public Changelist UpdateChangelist(Changelist changelist) { throw Refuse(); }
		public void DeleteChangelist(Changelist changelist, Options options) { throw Refuse(); }
		public IList<Label> GetLabels(Options options, params FileSpec[] files) { throw Refuse(); }
		public Label CreateLabel(Label label) { throw Refuse(); }
		public void DeleteLabel(Label label, Options options) { throw Refuse(); }
		public IList<FileSpec> TagFiles(IList<FileSpec> files, string labelName, Options options) { throw Refuse(); }
	}
}
