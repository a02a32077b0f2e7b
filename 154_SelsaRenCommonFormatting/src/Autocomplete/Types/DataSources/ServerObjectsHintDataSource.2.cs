using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
	///<summary>
	/// Class used to hold the server level objects 
	///</summary>
	internal class ServerObjectsHintDataSource : HintDataSource
	{
		#region Fields
		private IScripting m_scripting;
		private readonly Dictionary<string, ISqlObject> m_linkedServers = new Dictionary<string, ISqlObject>();
		#endregion

		#region Constructors
		/// <summary>
		/// Default constructor 
		/// </summary>
		public ServerObjectsHintDataSource()
		{
			// A null connection leaves Hints empty and m_scripting null.
			ChangeConnection(null);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the IScripting property which is used as the source for the data
		/// </summary>
		internal IScripting Scripting
		{
			get
			{
				return m_scripting;
			}
		}
		/// <summary>
		/// Gets the list of all the linked servers
		/// </summary>
		public Dictionary<string, ISqlObject> LinkedServers
		{
			get
			{
				return m_linkedServers;
			}
		}
		#endregion

		/// <summary>
		/// Reloads the server level data
		/// </summary>
		/// <param name="inScripting">Scripting object used as a source of the server level objects</param>
		public void ChangeConnection(IScripting inScripting)
		{
			Update(inScripting);
		}

		/// <summary>
		///  Updates existing list of server objects
		/// </summary>
		/// <param name="inScripting">Inscripting object used as source for the server level data</param> 
		public void Update(IScripting inScripting)
		{
			List<IHint> toRemove = new List<IHint>();
			List<IHint> toCheck = new List<IHint>();
			List<IHint> added = new List<IHint>();

			if (inScripting == null)
			{
				toRemove = new List<IHint>(Hints);
				Hints.Clear();
			}
			else
			{
				Dictionary<string, ISqlObject> newObjects = new Dictionary<string, ISqlObject>();

				foreach (LinkedServer linkedServer in inScripting.LinkedServers)
				{
					string key = GenerateKey(linkedServer);

					// Add throws ArgumentException if two objects map to the same key, including a
					// linked server and a login with equal keys or two aliases of one machine.
					newObjects.Add(key, linkedServer);
					// Entries are only added or overwritten here, never removed, so a linked
					// server from an earlier connection stays in the dictionary.
					m_linkedServers[key] = linkedServer;
				}
				foreach (SqlObject serverLogin in inScripting.ServerLogins)
				{
					newObjects.Add(GenerateKey(serverLogin), serverLogin);
				}

				for (int i = 0; i < Hints.Count; i++)
				{
					ServerObjectHint hint = Hints[i] as ServerObjectHint;

					if (hint != null)
					{
						string key = GenerateKey(hint.Object);
						if (newObjects.ContainsKey(key))
						{
							toCheck.Add(hint);
							// Taking the key out of newObjects leaves only objects with no
							// existing hint, so the next loop creates hints just for those.
							newObjects.Remove(key);
						}
						else
						{
							toRemove.Add(hint);
							Hints.RemoveAt(i);
							// Step back so the loop revisits index i, which now holds the element
							// that followed the removed hint; without this every hint after a
							// removal would be skipped.
							i--;
						}
					}
				}

				foreach (var newObject in newObjects)
				{
					ServerObjectHint hint = new ServerObjectHint(GetHintType(newObject.Value.ObjectClass), newObject.Value, this, null);

					added.Add(hint);
					Hints.Add(hint);
				}
			}
			// Set only after Hints match the new connection, just before the change events are
			// raised.
			m_scripting = inScripting;
			GenerateUpdateEvents(toCheck, toRemove, added);
		}


		/// <summary>
		/// Clear the data in this datasource
		/// </summary>
		internal void Free()
		{
			m_scripting = null;
			Hints.Clear();
		}

		/// <summary>
		/// Generates the key name
		/// </summary>
		private static string GenerateKey(ISqlObject linkedServer)
		{
			string key = linkedServer.Key;

			// ".\" and "(LOCAL)" are mapped to the machine name so that different aliases of the
			// local server give one key, e.g. ".\SQL1" becomes "<COMPUTERNAME>\SQL1". Only one of
			// the two forms is replaced per key.
			if (key.Contains(@".\"))
			{
				key = linkedServer.Key.Replace(@".\", System.Environment.GetEnvironmentVariable("COMPUTERNAME") + @"\");
			}
			else if (key.Contains("(LOCAL)"))
			{
				key = linkedServer.Key.Replace("(LOCAL)", System.Environment.GetEnvironmentVariable("COMPUTERNAME"));
			}
			return key;
		}


		private static HintType GetHintType(SqlObjClass objType)
		{
			switch (objType)
			{
				case SqlObjClass.LinkedServer:
					return HintType.LinkedServer;
				case SqlObjClass.Login:
					return HintType.Login;
				case SqlObjClass.Certificate:
					return HintType.Certificate;
				default:
					return HintType.None;
			}
		}
	}

}
