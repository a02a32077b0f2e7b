/*
 * Keeps the row-id pairing between master and target. Two mirrored tables hold the matched pairs
 * in both directions, and two more hold the unmatched ids on each side with an optional reason
 * string. Init has to run before any other call, because Clear sets every table to null. Map,
 * Remap and the Unmap methods move ids between the matched and unmatched tables.
 */
using System.Collections;

namespace SelsaRen.DataDiff.Engine.Data
{
	public class DataIdMap
	{
		internal Hashtable MasterIds { get; private set; }
		internal Hashtable MasterMappedIds { get; private set; }
		internal Hashtable TargetIds { get; private set; }
		internal Hashtable TargetMappedIds { get; private set; }

		internal void Add(int idMaster, int idTarget)
		{
			// Unlike Map, this records the pair without removing either id from the unmatched
			// tables.
			MasterMappedIds[idMaster] = idTarget;
			TargetMappedIds[idTarget] = idMaster;
		}
		internal void AddMaster(int idMaster)
		{
			// Hashtable.Add throws if the id is already unmatched. The same holds for AddTarget
			// and both Unmap overloads.
			MasterIds.Add(idMaster, null);
		}
		internal void AddMaster(int idMaster, string reason)
		{
			MasterIds.Add(idMaster, reason);
		}
		internal void AddTarget(int idTarget)
		{
			TargetIds.Add(idTarget, null);
		}
		internal void AddTarget(int idTarget, string reason)
		{
			TargetIds.Add(idTarget, reason);
		}
		internal void Clear()
		{
			MasterMappedIds = null;
			TargetMappedIds = null;
			MasterIds = null;
			TargetIds = null;
		}
		internal bool Contains(int idMaster, int idTarget)
		{
			object o1 = MasterMappedIds[idMaster];
			return (o1 != null && (int)o1 == idTarget);
		}
		internal void Init(int masterCapacity, int targetCapacity)
		{
			// The matched tables are sized to the smaller side, since no more pairs than that can
			// exist.
			MasterMappedIds = new Hashtable((masterCapacity < targetCapacity) ? masterCapacity : targetCapacity);
			TargetMappedIds = new Hashtable((masterCapacity < targetCapacity) ? masterCapacity : targetCapacity);
			MasterIds = new Hashtable();
			TargetIds = new Hashtable();
		}
		internal void Map(int idMaster, int idTarget)
		{
			MasterMappedIds[idMaster] = idTarget;
			TargetMappedIds[idTarget] = idMaster;
			MasterIds.Remove(idMaster);
			TargetIds.Remove(idTarget);
		}
		internal void Remap(int idMaster, int idTarget)
		{
			object to;
			// Breaks any existing pairings first. For example, with pairs 1↔5 and 2↔6, Remap(1,6)
			// returns 5 and 2 to the unmatched tables and then pairs 1↔6.
			object mt = MasterMappedIds[idMaster];
			if (mt != null)
			{
				TargetMappedIds.Remove(mt);
				TargetIds.Add(mt, null);
			}

			to = TargetMappedIds[idTarget];
			if (to != null)
			{
				MasterMappedIds.Remove(to);
				MasterIds.Add(to, null);
			}

			MasterMappedIds[idMaster] = idTarget;
			TargetMappedIds[idTarget] = idMaster;
			MasterIds.Remove(idMaster);
			TargetIds.Remove(idTarget);
		}
		internal void Unmap(int idMaster, int idTarget)
		{
			MasterMappedIds.Remove(idMaster);
			TargetMappedIds.Remove(idTarget);
			MasterIds.Add(idMaster, null);
			TargetIds.Add(idTarget, null);
		}
		internal void Unmap(int idMaster, int idTarget, string reason)
		{
			MasterMappedIds.Remove(idMaster);
			TargetMappedIds.Remove(idTarget);
			MasterIds.Add(idMaster, reason);
			TargetIds.Add(idTarget, reason);
		}
		internal void UnmapAll()
		{
			// Every matched id is put back as unmatched with a null reason. The indexer is used
			// here, so ids already present are overwritten rather than throwing.
			foreach (object o in MasterMappedIds.Keys)
			{
				MasterIds[o] = null;
			}
			foreach (object o in TargetMappedIds.Keys)
			{
				TargetIds[o] = null;
			}
			MasterMappedIds.Clear();
			TargetMappedIds.Clear();
		}
	}
}
