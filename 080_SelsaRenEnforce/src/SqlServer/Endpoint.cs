/*
 * Exposes a server endpoint whose values are all read directly from its SMO object. Within its
 * server, the endpoint is keyed by name, and its script comes from the base class's GetSqlScript.
 */
using SelsaRen.Enforce.SqlMetaData;
using Microsoft.SqlServer.Management.Smo;
using IScriptable = SelsaRen.Enforce.SqlMetaData.IScriptable;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class Endpoint : SqlServerSubObject, IScriptable
	{
		private readonly Microsoft.SqlServer.Management.Smo.Endpoint smoEndpoint;

		internal Endpoint(Microsoft.SqlServer.Management.Smo.Endpoint ep, Server s) : base(s, ep.Name, ep.ToString())
		{
			smoEndpoint = ep;
		}

		public EndpointState EndpointState
		{
			// These casts convert by numeric value, so EndpointState, EndpointType and
			// ProtocolType must keep the SMO enums' numbering.
			get { return (EndpointState)smoEndpoint.EndpointState; }
		}

		public EndpointType EndpointType
		{
			get { return (EndpointType)smoEndpoint.EndpointType; }
		}

		public int ID
		{
			get { return smoEndpoint.ID; }
		}

		public bool IsAdminEndpoint
		{
			get { return smoEndpoint.IsAdminEndpoint; }
		}

		/// <summary>
		/// The key is the endpoint name alone.
		/// </summary>
		internal override string Key
		{
			get { return Name; }
		}

		public string Owner
		{
			get { return smoEndpoint.Owner; }
		}

		public Server Parent => Server;


		protected override RuledObjectBase ParentSqlObject => Server;

		public ProtocolType ProtocolType
		{
			get { return (ProtocolType)smoEndpoint.ProtocolType; }
		}

		/// <summary>
		/// Returns the SqlObjectType of the object
		/// </summary>
		public override SqlObjectTypeScope SqlObjectType
		{
			get { return SqlObjectTypeScope.Endpoint; }
		}

		public string Script()
		{
			return GetSqlScript(smoEndpoint);
		}
	}
}
