/*
 * Maps counter and wait-type display names to HTML help text stored as embedded resources, using
 * the Tip enum as the key. A name is normalized by removing spaces, slashes, percent signs,
 * parentheses, dots and hyphens and upper-casing the rest, then matched against Tip member names.
 * GetHelpText and HasHelp are the public entry points for that path. The single shared instance
 * builds a Tip-to-resource-name table once, reads every listed resource into a list during
 * construction, and serves text through its indexer, which caches each lookup in a second table.
 * The first read of Instance, directly or through GetHelpText for a matched name, creates that
 * instance and so reads every resource up front.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using SelsaRen.Common.Misc;

namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// Sealed with a private constructor, so the only instance is the one Instance creates lazily.
	/// </summary>
	public sealed class ToolTipHelpers
	{
		/// <summary>
		/// Shared instance, null until Instance is first read.
		/// </summary>
		private static ToolTipHelpers instance;
		/// <summary>
		/// Help texts read in the constructor, one entry per position from 0 to tipsRes.Count - 1.
		/// Position i holds the text for the Tip whose numeric value is i, or an empty string when
		/// that value has no resource name.
		/// </summary>
		private readonly List<string> tipsList = new List<string>();
		/// <summary>
		/// Tip-to-embedded-resource-name table, filled once by InitImagesHash; Tip.EMPTY maps to an
		/// empty string. Hashtable.Add throws on a repeated key, so each Tip can appear only once.
		/// </summary>
		private readonly Hashtable tipsRes = new Hashtable();
		/// <summary>
		/// Cache filled by the indexer, from Tip to the help text already read. A null result is
		/// stored too, but the indexer tests for null, so that Tip is looked up again on its next
		/// request.
		/// </summary>
		private readonly Hashtable tipsHash = new Hashtable();

		/// <summary>
		/// Returns the shared instance and creates it on first access. Creation runs the
		/// constructor, which builds the resource table and reads every listed resource before this
		/// getter returns.
		/// </summary>
		public static ToolTipHelpers Instance
		{
			get
			{
				if (instance == null) instance = new ToolTipHelpers();

				return instance;
			}
		}

		/// <summary>
		/// Turns a display name into a Tip: it deletes the characters in the pattern and every
		/// hyphen, upper-cases with the invariant culture, and parses the result as a Tip member
		/// name. For example, "SQL Re-Compilations/sec" becomes "SQLRECOMPILATIONSSEC", and "%
		/// Processor Time" becomes "PROCESSORTIME". Underscores are kept, so "LCK_M_S" parses
		/// unchanged. Any failure, including an unknown name, an empty string or a null argument,
		/// yields Tip.EMPTY.
		/// </summary>
		public static Tip GetTipFromName(string name)
		{
			try
			{
				// Character class matching a space, slash, percent sign, opening or closing
				// parenthesis, or dot; each match is deleted. HasHelp uses the same pattern, and
				// both must change together so the two methods normalize names alike.
				Regex rgx = new Regex("[ /%().]");

				name = rgx.Replace(name, "");
				// Hyphens are removed in a separate step, outside the character class.
				name = name.Replace("-", "");

				// Enum.Parse also accepts a numeric string, so an input such as "5" returns (Tip)5
				// instead of reaching the catch.
				return (Tip)Enum.Parse(typeof(Tip), name.ToUpperInvariant());
			}
			catch (Exception)
			{
				// Every exception lands here, so callers cannot tell a name with no Tip member
				// from null or empty input.
				return Tip.EMPTY;
			}
		}

		/// <summary>
		/// Fills the resource-name table, then reads every resource eagerly into tipsList in Tip
		/// numeric order.
		/// </summary>
		private ToolTipHelpers()
		{
			// Must run before the loop, because the loop's bound and its lookups both come from
			// tipsRes.
			InitImagesHash();

			// Walks numeric values from 0 up to the number of registered entries and treats each
			// as a Tip. tipsList positions line up with Tip values only when those values run from
			// zero without gaps.
			for (int i = 0; i < tipsRes.Count; i++)
			{
				Tip index = (Tip)i;
				// Hashtable returns null for a key it lacks, and the as cast also gives null for a
				// non-string. Either case falls into the empty-string branch below.
				string resource = tipsRes[index] as string;

				// Catches Tip.EMPTY, whose resource name is an empty string, and any numeric value
				// with no entry.
				if (string.IsNullOrEmpty(resource))
				{
					// An entry is still added so that later positions keep matching their Tip
					// values.
					tipsList.Add(string.Empty);
					continue;
				}

				// Null when the resource cannot be found; that null is added to the list as it is.
				string tip = GetHelperFromResources(resource);

				// Added in loop order, so position i receives the text for (Tip)i.
				tipsList.Add(tip);
			}
		}

		/// <summary>
		/// Registers the embedded resource name for each Tip. Each name is the shared prefix plus
		/// the file name with its own spacing, punctuation and casing.
		/// </summary>
		private void InitImagesHash()
		{
			// Folder-qualified prefix under which the help files are embedded; the assembled
			// string is the name passed to EmbeddedResources.GetEmbeddedResource.
			string prefix = "SelsaRen.Monitor.Shared.Resources.";

			// Each pair is written by hand, and the key is not computed from the file name. Adding
			// a Tip that is already present makes Hashtable.Add throw, which aborts construction
			// of the shared instance.
			tipsRes.Add(Tip.FREESPACE, prefix + "% Free Space.htm");
			tipsRes.Add(Tip.PROCESSORTIME, prefix + "% Processor Time.htm");
			tipsRes.Add(Tip.BYTESRECEIVEDFROMREPLICASEC, prefix + "AG Bytes Received from Replica sec.htm");
			tipsRes.Add(Tip.BYTESSENTTOREPLICASEC, prefix + "AG Bytes Sent to Replica sec.htm");
			tipsRes.Add(Tip.BYTESSENTTOTRANSPORTSEC, prefix + "AG Bytes Sent to Transport sec.htm");
			tipsRes.Add(Tip.RECEIVESFROMREPLICASEC, prefix + "AG Receives from Replica sec.htm");
			tipsRes.Add(Tip.SENDSTOREPLICASEC, prefix + "AG Sends to Replica sec.htm");
			tipsRes.Add(Tip.SENDSTOTRANSPORTSEC, prefix + "AG Sends to Transport sec.htm");
			tipsRes.Add(Tip.ASYNC_DISKPOOL_LOCK, prefix + "ASYNC_DISKPOOL_LOCK.htm");
			tipsRes.Add(Tip.ASYNC_IO_COMPLETION, prefix + "ASYNC_IO_COMPLETION.htm");
			tipsRes.Add(Tip.ASYNC_NETWORK_IO, prefix + "ASYNC_NETWORK_IO.htm");
			tipsRes.Add(Tip.ASYNC_OP_COMPLETION, prefix + "ASYNC_OP_COMPLETION.htm");
			tipsRes.Add(Tip.AVAILABLEMBYTES, prefix + "Available MBytes.htm");
			tipsRes.Add(Tip.AVGDISKBYTESREAD, prefix + "Avg. Disk Bytes Read.htm");
			tipsRes.Add(Tip.AVGDISKBYTESWRITE, prefix + "Avg. Disk Bytes Write.htm");
			tipsRes.Add(Tip.AVGDISKQUEUELENGTH, prefix + "Avg. Disk Queue Length.htm");
			tipsRes.Add(Tip.AVGDISKSECREAD, prefix + "Avg. Disk sec Read.htm");
			tipsRes.Add(Tip.AVGDISKSECWRITE, prefix + "Avg. Disk sec Write.htm");
			tipsRes.Add(Tip.BACKUP, prefix + "BACKUP.htm");
			tipsRes.Add(Tip.BACKUPBUFFER, prefix + "BACKUPBUFFER.htm");
			tipsRes.Add(Tip.BACKUPIO, prefix + "BACKUPIO.htm");
			tipsRes.Add(Tip.BACKUPTHREAD, prefix + "BACKUPTHREAD.htm");
			tipsRes.Add(Tip.BACKUP_OPERATOR, prefix + "BACKUP_OPERATOR.htm");
			tipsRes.Add(Tip.BATCHREQUESTS, prefix + "Batch Requests sec.htm");
			tipsRes.Add(Tip.BROKER_CONNECTION_RECEIVE_TASK, prefix + "BROKER_CONNECTION_RECEIVE_TASK.htm");
			tipsRes.Add(Tip.BROKER_DISPATCHER, prefix + "BROKER_DISPATCHER.htm");
			tipsRes.Add(Tip.BROKER_ENDPOINT_STATE_MUTEX, prefix + "BROKER_ENDPOINT_STATE_MUTEX.htm");
			tipsRes.Add(Tip.BROKER_EVENTHANDLER, prefix + "BROKER_EVENTHANDLER.htm");
			tipsRes.Add(Tip.BROKER_FORWARDER, prefix + "BROKER_FORWARDER.htm");
			tipsRes.Add(Tip.BROKER_INIT, prefix + "BROKER_INIT.htm");
			tipsRes.Add(Tip.BROKER_MASTERSTART, prefix + "BROKER_MASTERSTART.htm");
			tipsRes.Add(Tip.BROKER_RECEIVE_WAITFOR, prefix + "BROKER_RECEIVE_WAITFOR.htm");
			tipsRes.Add(Tip.BROKER_REGISTERALLENDPOINTS, prefix + "BROKER_REGISTERALLENDPOINTS.htm");
			tipsRes.Add(Tip.BROKER_SERVICE, prefix + "BROKER_SERVICE.htm");
			tipsRes.Add(Tip.BROKER_SHUTDOWN, prefix + "BROKER_SHUTDOWN.htm");
			tipsRes.Add(Tip.BROKER_TASK_SHUTDOWN, prefix + "BROKER_TASK_SHUTDOWN.htm");
			tipsRes.Add(Tip.BROKER_TASK_STOP, prefix + "BROKER_TASK_STOP.htm");
			tipsRes.Add(Tip.BROKER_TASK_SUBMIT, prefix + "BROKER_TASK_SUBMIT.htm");
			tipsRes.Add(Tip.BROKER_TRANSMISSION_OBJECT, prefix + "BROKER_TRANSMISSION_OBJECT.htm");
			tipsRes.Add(Tip.BROKER_TRANSMISSION_TABLE, prefix + "BROKER_TRANSMISSION_TABLE.htm");
			tipsRes.Add(Tip.BROKER_TRANSMISSION_WORK, prefix + "BROKER_TRANSMISSION_WORK.htm");
			tipsRes.Add(Tip.BROKER_TRANSMITTER, prefix + "BROKER_TRANSMITTER.htm");
			tipsRes.Add(Tip.BUFFERCACHEHITRATIO, prefix + "Buffer Cache Hit Ratio %.htm");
			tipsRes.Add(Tip.CLR_AUTO_EVENT, prefix + "CLR_AUTO_EVENT.htm");
			tipsRes.Add(Tip.CLR_MONITOR, prefix + "CLR_MONITOR.htm");
			tipsRes.Add(Tip.CLR_RWLOCK_READER, prefix + "CLR_RWLOCK_READER.htm");
			tipsRes.Add(Tip.CLR_RWLOCK_WRITER, prefix + "CLR_RWLOCK_WRITER.htm");
			tipsRes.Add(Tip.CLR_TASK_START, prefix + "CLR_TASK_START.htm");
			tipsRes.Add(Tip.CMEMTHREAD, prefix + "CMEMTHREAD.htm");
			tipsRes.Add(Tip.COMMIT_ACT, prefix + "COMMIT_ACT.htm");
			tipsRes.Add(Tip.COMMIT_TABLE, prefix + "COMMIT_TABLE.htm");
			tipsRes.Add(Tip.CURRENTDISKQUEUELENGTH, prefix + "Current Disk Queue Length.htm");
			tipsRes.Add(Tip.CXPACKET, prefix + "CXPACKET.htm");
			tipsRes.Add(Tip.DAC_INIT, prefix + "DAC_INIT.htm");
			// The stripped form of this file name, DATAFILESSIZEKB, equals its key, so GetHelpText
			// reaches it from the display name "Data File(s) Size (KB)".
			tipsRes.Add(Tip.DATAFILESSIZEKB, prefix + "Data File(s) Size (KB).htm");
			tipsRes.Add(Tip.DBMIRRORING_CMD, prefix + "DBMIRRORING_CMD.htm");
			tipsRes.Add(Tip.DBMIRROR_DBM_EVENT, prefix + "DBMIRROR_DBM_EVENT.htm");
			tipsRes.Add(Tip.DBMIRROR_DBM_MUTEX, prefix + "DBMIRROR_DBM_MUTEX.htm");
			tipsRes.Add(Tip.DBMIRROR_SEND, prefix + "DBMIRROR_SEND.htm");
			tipsRes.Add(Tip.DBMIRROR_WORKER_QUEUE, prefix + "DBMIRROR_WORKER_QUEUE.htm");
			tipsRes.Add(Tip.DBSEEDING_FLOWCONTROL, prefix + "DBSEEDING_FLOWCONTROL.htm");
			tipsRes.Add(Tip.DBSEEDING_OPERATION, prefix + "DBSEEDING_OPERATION.htm");
			tipsRes.Add(Tip.DEADLOCK_ENUM_MUTEX, prefix + "DEADLOCK_ENUM_MUTEX.htm");
			tipsRes.Add(Tip.DEADLOCK_TASK_SEARCH, prefix + "DEADLOCK_TASK_SEARCH.htm");
			tipsRes.Add(Tip.DIRTY_PAGE_POLL, prefix + "DIRTY_PAGE_POLL.htm");
			tipsRes.Add(Tip.DISKREADBYTESSEC, prefix + "Disk Read Bytes sec.htm");
			tipsRes.Add(Tip.DISKWRITEBYTESSEC, prefix + "Disk Write Bytes sec.htm");
			tipsRes.Add(Tip.DISKIO_SUSPEND, prefix + "DISKIO_SUSPEND.htm");
			tipsRes.Add(Tip.DISPATCHER_PRIORITY_QUEUE_SEMAPHORE, prefix + "DISPATCHER_PRIORITY_QUEUE_SEMAPHORE.htm");
			tipsRes.Add(Tip.DLL_LOADING_MUTEX, prefix + "DLL_LOADING_MUTEX.htm");
			tipsRes.Add(Tip.DTC, prefix + "DTC.htm");
			tipsRes.Add(Tip.DTCPNTSYNC, prefix + "DTCPNTSYNC.htm");
			tipsRes.Add(Tip.DTC_ABORT_REQUEST, prefix + "DTC_ABORT_REQUEST.htm");
			tipsRes.Add(Tip.DTC_RESOLVE, prefix + "DTC_RESOLVE.htm");
			tipsRes.Add(Tip.DTC_STATE, prefix + "DTC_STATE.htm");
			tipsRes.Add(Tip.DTC_TMDOWN_REQUEST, prefix + "DTC_TMDOWN_REQUEST.htm");
			tipsRes.Add(Tip.DTC_WAITFOR_OUTCOME, prefix + "DTC_WAITFOR_OUTCOME.htm");
			tipsRes.Add(Tip.EXCHANGE, prefix + "EXCHANGE.htm");
			tipsRes.Add(Tip.EXECSYNC, prefix + "EXECSYNC.htm");
			tipsRes.Add(Tip.FCB_REPLICA_READ, prefix + "FCB_REPLICA_READ.htm");
			tipsRes.Add(Tip.FCB_REPLICA_WRITE, prefix + "FCB_REPLICA_WRITE.htm");
			tipsRes.Add(Tip.FORWARDEDRECORDSSEC, prefix + "Forwarded Records sec.htm");
			tipsRes.Add(Tip.FREELISTSTALLSSEC, prefix + "Free List Stalls sec.htm");
			tipsRes.Add(Tip.FULLSCANS, prefix + "Full Scans sec.htm");
			tipsRes.Add(Tip.HADR_AG_MUTEX, prefix + "HADR_AG_MUTEX.htm");
			tipsRes.Add(Tip.HADR_ARCONTROLLER_NOTIFICATIONS_SUBSCRIBER_LIST, prefix + "HADR_ARCONTROLLER_NOTIFICATIONS_SUBSCRIBER_LIST.htm");
			tipsRes.Add(Tip.HADR_AR_CRITICAL_SECTION_ENTRY, prefix + "HADR_AR_CRITICAL_SECTION_ENTRY.htm");
			tipsRes.Add(Tip.HADR_AR_MANAGER_MUTEX, prefix + "HADR_AR_MANAGER_MUTEX.htm");
			tipsRes.Add(Tip.HADR_AR_UNLOAD_COMPLETED, prefix + "HADR_AR_UNLOAD_COMPLETED.htm");
			tipsRes.Add(Tip.HADR_BACKUP_BULK_LOCK, prefix + "HADR_BACKUP_BULK_LOCK.htm");
			tipsRes.Add(Tip.HADR_BACKUP_QUEUE, prefix + "HADR_BACKUP_QUEUE.htm");
			tipsRes.Add(Tip.HADR_COMPRESSED_CACHE_SYNC, prefix + "HADR_COMPRESSED_CACHE_SYNC.htm");
			tipsRes.Add(Tip.HADR_CONNECTIVITY_INFO, prefix + "HADR_CONNECTIVITY_INFO.htm");
			tipsRes.Add(Tip.HADR_DATABASE_FLOW_CONTROL, prefix + "HADR_DATABASE_FLOW_CONTROL.htm");
			tipsRes.Add(Tip.HADR_DATABASE_VERSIONING_STATE, prefix + "HADR_DATABASE_VERSIONING_STATE.htm");
			tipsRes.Add(Tip.HADR_DATABASE_WAIT_FOR_RESTART, prefix + "HADR_DATABASE_WAIT_FOR_RESTART.htm");
			tipsRes.Add(Tip.HADR_DATABASE_WAIT_FOR_TRANSITION_TO_VERSIONING, prefix + "HADR_DATABASE_WAIT_FOR_TRANSITION_TO_VERSIONING.htm");
			tipsRes.Add(Tip.HADR_DBR_SUBSCRIBER, prefix + "HADR_DBR_SUBSCRIBER.htm");
			tipsRes.Add(Tip.HADR_DBR_SUBSCRIBER_FILTER_LIST, prefix + "HADR_DBR_SUBSCRIBER_FILTER_LIST.htm");
			tipsRes.Add(Tip.HADR_DBSEEDING, prefix + "HADR_DBSEEDING.htm");
			tipsRes.Add(Tip.HADR_DBSEEDING_LIST, prefix + "HADR_DBSEEDING_LIST.htm");
			tipsRes.Add(Tip.HADR_DBSTATECHANGE_SYNC, prefix + "HADR_DBSTATECHANGE_SYNC.htm");
			tipsRes.Add(Tip.HADR_DB_COMMAND, prefix + "HADR_DB_COMMAND.htm");
			tipsRes.Add(Tip.HADR_DB_OP_COMPLETION_SYNC, prefix + "HADR_DB_OP_COMPLETION_SYNC.htm");
			tipsRes.Add(Tip.HADR_DB_OP_START_SYNC, prefix + "HADR_DB_OP_START_SYNC.htm");
			tipsRes.Add(Tip.HADR_FABRIC_CALLBACK, prefix + "HADR_FABRIC_CALLBACK.htm");
			tipsRes.Add(Tip.HADR_FILESTREAM_BLOCK_FLUSH, prefix + "HADR_FILESTREAM_BLOCK_FLUSH.htm");
			tipsRes.Add(Tip.HADR_FILESTREAM_FILE_CLOSE, prefix + "HADR_FILESTREAM_FILE_CLOSE.htm");
			tipsRes.Add(Tip.HADR_FILESTREAM_FILE_REQUEST, prefix + "HADR_FILESTREAM_FILE_REQUEST.htm");
			tipsRes.Add(Tip.HADR_FILESTREAM_IOMGR, prefix + "HADR_FILESTREAM_IOMGR.htm");
			tipsRes.Add(Tip.HADR_FILESTREAM_MANAGER, prefix + "HADR_FILESTREAM_MANAGER.htm");
			tipsRes.Add(Tip.HADR_GROUP_COMMIT, prefix + "HADR_GROUP_COMMIT.htm");
			tipsRes.Add(Tip.HADR_LOGCAPTURE_SYNC, prefix + "HADR_LOGCAPTURE_SYNC.htm");
			tipsRes.Add(Tip.HADR_LOGCAPTURE_WAIT, prefix + "HADR_LOGCAPTURE_WAIT.htm");
			tipsRes.Add(Tip.HADR_LOGPROGRESS_SYNC, prefix + "HADR_LOGPROGRESS_SYNC.htm");
			tipsRes.Add(Tip.HADR_NOTIFICATION_DEQUEUE, prefix + "HADR_NOTIFICATION_DEQUEUE.htm");
			tipsRes.Add(Tip.HADR_NOTIFICATION_WORKER_EXCLUSIVE_ACCESS, prefix + "HADR_NOTIFICATION_WORKER_EXCLUSIVE_ACCESS.htm");
			tipsRes.Add(Tip.HADR_NOTIFICATION_WORKER_STARTUP_SYNC, prefix + "HADR_NOTIFICATION_WORKER_STARTUP_SYNC.htm");
			tipsRes.Add(Tip.HADR_NOTIFICATION_WORKER_TERMINATION_SYNC, prefix + "HADR_NOTIFICATION_WORKER_TERMINATION_SYNC.htm");
			tipsRes.Add(Tip.HADR_PARTNER_SYNC, prefix + "HADR_PARTNER_SYNC.htm");
			tipsRes.Add(Tip.HADR_READ_ALL_NETWORKS, prefix + "HADR_READ_ALL_NETWORKS.htm");
			tipsRes.Add(Tip.HADR_RECOVERY_WAIT_FOR_CONNECTION, prefix + "HADR_RECOVERY_WAIT_FOR_CONNECTION.htm");
			tipsRes.Add(Tip.HADR_RECOVERY_WAIT_FOR_UNDO, prefix + "HADR_RECOVERY_WAIT_FOR_UNDO.htm");
			tipsRes.Add(Tip.HADR_REPLICAINFO_SYNC, prefix + "HADR_REPLICAINFO_SYNC.htm");
			tipsRes.Add(Tip.HADR_SYNCHRONIZING_THROTTLE, prefix + "HADR_SYNCHRONIZING_THROTTLE.htm");
			tipsRes.Add(Tip.HADR_SYNC_COMMIT, prefix + "HADR_SYNC_COMMIT.htm");
			tipsRes.Add(Tip.HADR_TDS_LISTENER_SYNC, prefix + "HADR_TDS_LISTENER_SYNC.htm");
			tipsRes.Add(Tip.HADR_TDS_LISTENER_SYNC_PROCESSING, prefix + "HADR_TDS_LISTENER_SYNC_PROCESSING.htm");
			tipsRes.Add(Tip.HADR_TIMER_TASK, prefix + "HADR_TIMER_TASK.htm");
			tipsRes.Add(Tip.HADR_TRANSPORT_DBRLIST, prefix + "HADR_TRANSPORT_DBRLIST.htm");
			tipsRes.Add(Tip.HADR_TRANSPORT_FLOW_CONTROL, prefix + "HADR_TRANSPORT_FLOW_CONTROL.htm");
			tipsRes.Add(Tip.HADR_TRANSPORT_SESSION, prefix + "HADR_TRANSPORT_SESSION.htm");
			tipsRes.Add(Tip.HADR_WORK_POOL, prefix + "HADR_WORK_POOL.htm");
			tipsRes.Add(Tip.HADR_WORK_QUEUE, prefix + "HADR_WORK_QUEUE.htm");
			tipsRes.Add(Tip.HADR_XRF_STACK_ACCESS, prefix + "HADR_XRF_STACK_ACCESS.htm");
			tipsRes.Add(Tip.INDEXSEARCHESSEC, prefix + "Index Searches sec.htm");
			tipsRes.Add(Tip.IO_COMPLETION, prefix + "IO_COMPLETION.htm");
			tipsRes.Add(Tip.LATCH_DT, prefix + "LATCH_DT.htm");
			tipsRes.Add(Tip.LATCH_EX, prefix + "LATCH_EX.htm");
			tipsRes.Add(Tip.LATCH_KP, prefix + "LATCH_KP.htm");
			tipsRes.Add(Tip.LATCH_NL, prefix + "LATCH_NL.htm");
			tipsRes.Add(Tip.LATCH_SH, prefix + "LATCH_SH.htm");
			tipsRes.Add(Tip.LATCH_UP, prefix + "LATCH_UP.htm");
			tipsRes.Add(Tip.LAZYWRITESSEC, prefix + "Lazy writes sec.htm");
			tipsRes.Add(Tip.LAZYWRITER_SLEEP, prefix + "LAZYWRITER_SLEEP.htm");
			tipsRes.Add(Tip.LCK_M_BU, prefix + "LCK_M_BU.htm");
			tipsRes.Add(Tip.LCK_M_BU_ABORT_BLOCKERS, prefix + "LCK_M_BU_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_BU_LOW_PRIORITY, prefix + "LCK_M_BU_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_IS, prefix + "LCK_M_IS.htm");
			tipsRes.Add(Tip.LCK_M_IS_ABORT_BLOCKERS, prefix + "LCK_M_IS_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_IS_LOW_PRIORITY, prefix + "LCK_M_IS_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_IU, prefix + "LCK_M_IU.htm");
			tipsRes.Add(Tip.LCK_M_IU_ABORT_BLOCKERS, prefix + "LCK_M_IU_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_IU_LOW_PRIORITY, prefix + "LCK_M_IU_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_IX, prefix + "LCK_M_IX.htm");
			tipsRes.Add(Tip.LCK_M_IX_ABORT_BLOCKERS, prefix + "LCK_M_IX_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_IX_LOW_PRIORITY, prefix + "LCK_M_IX_LOW_PRIORITY.htm");
			// File names keep their own casing, such as "RIn" here, while the Tip members are all
			// upper case.
			tipsRes.Add(Tip.LCK_M_RIN_NL, prefix + "LCK_M_RIn_NL.htm");
			tipsRes.Add(Tip.LCK_M_RIN_NL_ABORT_BLOCKERS, prefix + "LCK_M_RIn_NL_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_RIN_NL_LOW_PRIORITY, prefix + "LCK_M_RIn_NL_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_RIN_S, prefix + "LCK_M_RIn_S.htm");
			tipsRes.Add(Tip.LCK_M_RIN_S_ABORT_BLOCKERS, prefix + "LCK_M_RIn_S_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_RIN_S_LOW_PRIORITY, prefix + "LCK_M_RIn_S_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_RIN_U, prefix + "LCK_M_RIn_U.htm");
			tipsRes.Add(Tip.LCK_M_RIN_U_ABORT_BLOCKERS, prefix + "LCK_M_RIn_U_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_RIN_U_LOW_PRIORITY, prefix + "LCK_M_RIn_U_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_RIN_X, prefix + "LCK_M_RIn_X.htm");
			tipsRes.Add(Tip.LCK_M_RIN_X_ABORT_BLOCKERS, prefix + "LCK_M_RIn_X_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_RIN_X_LOW_PRIORITY, prefix + "LCK_M_RIn_X_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_RS_S, prefix + "LCK_M_RS_S.htm");
			tipsRes.Add(Tip.LCK_M_RS_S_ABORT_BLOCKERS, prefix + "LCK_M_RS_S_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_RS_S_LOW_PRIORITY, prefix + "LCK_M_RS_S_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_RS_U, prefix + "LCK_M_RS_U.htm");
			tipsRes.Add(Tip.LCK_M_RS_U_ABORT_BLOCKERS, prefix + "LCK_M_RS_U_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_RS_U_LOW_PRIORITY, prefix + "LCK_M_RS_U_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_RX_S, prefix + "LCK_M_RX_S.htm");
			tipsRes.Add(Tip.LCK_M_RX_S_ABORT_BLOCKERS, prefix + "LCK_M_RX_S_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_RX_S_LOW_PRIORITY, prefix + "LCK_M_RX_S_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_RX_U, prefix + "LCK_M_RX_U.htm");
			tipsRes.Add(Tip.LCK_M_RX_U_ABORT_BLOCKERS, prefix + "LCK_M_RX_U_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_RX_U_LOW_PRIORITY, prefix + "LCK_M_RX_U_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_RX_X, prefix + "LCK_M_RX_X.htm");
			tipsRes.Add(Tip.LCK_M_RX_X_ABORT_BLOCKERS, prefix + "LCK_M_RX_X_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_RX_X_LOW_PRIORITY, prefix + "LCK_M_RX_X_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_S, prefix + "LCK_M_S.htm");
			tipsRes.Add(Tip.LCK_M_SCH_M, prefix + "LCK_M_SCH_M.htm");
			tipsRes.Add(Tip.LCK_M_SCH_M_ABORT_BLOCKERS, prefix + "LCK_M_SCH_M_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_SCH_M_LOW_PRIORITY, prefix + "LCK_M_SCH_M_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_SCH_S, prefix + "LCK_M_SCH_S.htm");
			tipsRes.Add(Tip.LCK_M_SCH_S_ABORT_BLOCKERS, prefix + "LCK_M_SCH_S_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_SCH_S_LOW_PRIORITY, prefix + "LCK_M_SCH_S_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_SIU, prefix + "LCK_M_SIU.htm");
			tipsRes.Add(Tip.LCK_M_SIU_ABORT_BLOCKERS, prefix + "LCK_M_SIU_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_SIU_LOW_PRIORITY, prefix + "LCK_M_SIU_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_SIX, prefix + "LCK_M_SIX.htm");
			tipsRes.Add(Tip.LCK_M_SIX_ABORT_BLOCKERS, prefix + "LCK_M_SIX_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_SIX_LOW_PRIORITY, prefix + "LCK_M_SIX_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_S_ABORT_BLOCKERS, prefix + "LCK_M_S_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_S_LOW_PRIORITY, prefix + "LCK_M_S_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_U, prefix + "LCK_M_U.htm");
			tipsRes.Add(Tip.LCK_M_UIX, prefix + "LCK_M_UIX.htm");
			tipsRes.Add(Tip.LCK_M_UIX_ABORT_BLOCKERS, prefix + "LCK_M_UIX_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_UIX_LOW_PRIORITY, prefix + "LCK_M_UIX_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_U_ABORT_BLOCKERS, prefix + "LCK_M_U_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_U_LOW_PRIORITY, prefix + "LCK_M_U_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LCK_M_X, prefix + "LCK_M_X.htm");
			tipsRes.Add(Tip.LCK_M_X_ABORT_BLOCKERS, prefix + "LCK_M_X_ABORT_BLOCKERS.htm");
			tipsRes.Add(Tip.LCK_M_X_LOW_PRIORITY, prefix + "LCK_M_X_LOW_PRIORITY.htm");
			tipsRes.Add(Tip.LOCKREQUESTSSEC, prefix + "Lock Requests sec.htm");
			tipsRes.Add(Tip.LOCKWAITTIME, prefix + "Lock Wait Time.htm");
			tipsRes.Add(Tip.LOGFILESSIZEKB, prefix + "Log File(s) Size (KB).htm");
			tipsRes.Add(Tip.LOGGROWTHS, prefix + "Log Growths.htm");
			tipsRes.Add(Tip.LOGBUFFER, prefix + "LOGBUFFER.htm");
			tipsRes.Add(Tip.LOGMGR, prefix + "LOGMGR.htm");
			tipsRes.Add(Tip.LOGMGR_FLUSH, prefix + "LOGMGR_FLUSH.htm");
			tipsRes.Add(Tip.LOGMGR_QUEUE, prefix + "LOGMGR_QUEUE.htm");
			tipsRes.Add(Tip.LOGMGR_RESERVE_APPEND, prefix + "LOGMGR_RESERVE_APPEND.htm");
			tipsRes.Add(Tip.LONGESTRUNNINGTRANSACTION, prefix + "Longest Running Transaction.htm");
			tipsRes.Add(Tip.MEMORYGRANTSPENDING, prefix + "Memory Grants Pending.htm");
			tipsRes.Add(Tip.MSQL_DQ, prefix + "MSQL_DQ.htm");
			tipsRes.Add(Tip.MSQL_XP, prefix + "MSQL_XP.htm");
			tipsRes.Add(Tip.MSSEARCH, prefix + "MSSEARCH.htm");
			tipsRes.Add(Tip.NETWORKOUTPUTQUEUELENGTH, prefix + "Network Output Queue Length.htm");
			tipsRes.Add(Tip.NUMBEROFDEADLOCKSSEC, prefix + "Number of Deadlocks sec.htm");
			tipsRes.Add(Tip.OLEDB, prefix + "OLEDB.htm");
			// Here the key, USAGE, differs from what GetTipFromName's stripping makes of the file
			// name, which is PAGEFILEUSAGE. Only a name that normalizes to USAGE reaches this
			// entry through GetHelpText.
			tipsRes.Add(Tip.USAGE, prefix + "Page File % Usage.htm");
			tipsRes.Add(Tip.PAGELIFEEXPECTANCY, prefix + "Page Life Expectancy.htm");
			tipsRes.Add(Tip.PAGEOUTPUTSEC, prefix + "Page Output sec.htm");
			tipsRes.Add(Tip.PAGEREADSSEC, prefix + "Page Reads sec.htm");
			tipsRes.Add(Tip.PAGESSEC, prefix + "Page sec.htm");
			tipsRes.Add(Tip.PAGESPLITS, prefix + "Page Splits.htm");
			tipsRes.Add(Tip.PAGEWRITESSEC, prefix + "Page Writes sec.htm");
			tipsRes.Add(Tip.PAGEIOLATCH_DT, prefix + "PAGEIOLATCH_DT.htm");
			tipsRes.Add(Tip.PAGEIOLATCH_EX, prefix + "PAGEIOLATCH_EX.htm");
			tipsRes.Add(Tip.PAGEIOLATCH_KP, prefix + "PAGEIOLATCH_KP.htm");
			tipsRes.Add(Tip.PAGEIOLATCH_NL, prefix + "PAGEIOLATCH_NL.htm");
			tipsRes.Add(Tip.PAGEIOLATCH_SH, prefix + "PAGEIOLATCH_SH.htm");
			tipsRes.Add(Tip.PAGEIOLATCH_UP, prefix + "PAGEIOLATCH_UP.htm");
			tipsRes.Add(Tip.PAGELATCH_DT, prefix + "PAGELATCH_DT.htm");
			tipsRes.Add(Tip.PAGELATCH_EX, prefix + "PAGELATCH_EX.htm");
			tipsRes.Add(Tip.PAGELATCH_KP, prefix + "PAGELATCH_KP.htm");
			tipsRes.Add(Tip.PAGELATCH_NL, prefix + "PAGELATCH_NL.htm");
			tipsRes.Add(Tip.PAGELATCH_SH, prefix + "PAGELATCH_SH.htm");
			tipsRes.Add(Tip.PAGELATCH_UP, prefix + "PAGELATCH_UP.htm");
			tipsRes.Add(Tip.PAGESINPUTSEC, prefix + "Pages Input sec.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_AUTHENTICATIONOPS, prefix + "PREEMPTIVE_OS_AUTHENTICATIONOPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_BACKUPREAD, prefix + "PREEMPTIVE_OS_BACKUPREAD.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_CLUSTEROPS, prefix + "PREEMPTIVE_OS_CLUSTEROPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_DEVICEOPS, prefix + "PREEMPTIVE_OS_DEVICEOPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_DTCOPS, prefix + "PREEMPTIVE_OS_DTCOPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_ENCRYPTMESSAGE, prefix + "PREEMPTIVE_OS_ENCRYPTMESSAGE.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_FILEOPS, prefix + "PREEMPTIVE_OS_FILEOPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_FLUSHFILEBUFFERS, prefix + "PREEMPTIVE_OS_FLUSHFILEBUFFERS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_GENERICOPS, prefix + "PREEMPTIVE_OS_GENERICOPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_GETDISKFREESPACE, prefix + "PREEMPTIVE_OS_GETDISKFREESPACE.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_GETPROCADDRESS, prefix + "PREEMPTIVE_OS_GETPROCADDRESS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_LIBRARYOPS, prefix + "PREEMPTIVE_OS_LIBRARYOPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_LOOKUPACCOUNTSID, prefix + "PREEMPTIVE_OS_LOOKUPACCOUNTSID.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_PIPEOPS, prefix + "PREEMPTIVE_OS_PIPEOPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_QUERYREGISTRY, prefix + "PREEMPTIVE_OS_QUERYREGISTRY.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_SECURITYOPS, prefix + "PREEMPTIVE_OS_SECURITYOPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_SERVICEOPS, prefix + "PREEMPTIVE_OS_SERVICEOPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_SQLCLROPS, prefix + "PREEMPTIVE_OS_SQLCLROPS.htm");
			tipsRes.Add(Tip.PREEMPTIVE_OS_WRITEFILEGATHER, prefix + "PREEMPTIVE_OS_WRITEFILEGATHER.htm");
			tipsRes.Add(Tip.PROCESSORQUEUELENGTH, prefix + "Processor Queue Length.htm");
			tipsRes.Add(Tip.REPLICA_WRITES, prefix + "REPLICA_WRITES.htm");
			tipsRes.Add(Tip.REQUEST_FOR_DEADLOCK_SEARCH, prefix + "REQUEST_FOR_DEADLOCK_SEARCH.htm");
			tipsRes.Add(Tip.RESOURCE_QUEUE, prefix + "RESOURCE_QUEUE.htm");
			tipsRes.Add(Tip.RESOURCE_SEMAPHORE, prefix + "RESOURCE_SEMAPHORE.htm");
			tipsRes.Add(Tip.RESOURCE_SEMAPHORE_MUTEX, prefix + "RESOURCE_SEMAPHORE_MUTEX.htm");
			tipsRes.Add(Tip.RESOURCE_SEMAPHORE_QUERY_COMPILE, prefix + "RESOURCE_SEMAPHORE_QUERY_COMPILE.htm");
			tipsRes.Add(Tip.SLEEP_TASK, prefix + "SLEEP_TASK.htm");
			tipsRes.Add(Tip.SOS_SCHEDULER_YIELD, prefix + "SOS_SCHEDULER_YIELD.htm");
			tipsRes.Add(Tip.SP_SERVER_DIAGNOSTICS_SLEEP, prefix + "SP_SERVER_DIAGNOSTICS_SLEEP.htm");
			tipsRes.Add(Tip.SQLCOMPILATIONSSEC, prefix + "SQL Compilations sec.htm");
			tipsRes.Add(Tip.SQLRECOMPILATIONSSEC, prefix + "SQL Re-Compilations sec.htm");
			tipsRes.Add(Tip.SQLTRACE_BUFFER_FLUSH, prefix + "SQLTRACE_BUFFER_FLUSH.htm");
			tipsRes.Add(Tip.SQLTRACE_FILE_BUFFER, prefix + "SQLTRACE_FILE_BUFFER.htm");
			tipsRes.Add(Tip.SQLTRACE_FILE_READ_IO_COMPLETION, prefix + "SQLTRACE_FILE_READ_IO_COMPLETION.htm");
			tipsRes.Add(Tip.SQLTRACE_FILE_WRITE_IO_COMPLETION, prefix + "SQLTRACE_FILE_WRITE_IO_COMPLETION.htm");
			tipsRes.Add(Tip.SQLTRACE_INCREMENTAL_FLUSH_SLEEP, prefix + "SQLTRACE_INCREMENTAL_FLUSH_SLEEP.htm");
			tipsRes.Add(Tip.SQLTRACE_PENDING_BUFFER_WRITERS, prefix + "SQLTRACE_PENDING_BUFFER_WRITERS.htm");
			tipsRes.Add(Tip.SQLTRACE_SHUTDOWN, prefix + "SQLTRACE_SHUTDOWN.htm");
			tipsRes.Add(Tip.TARGETSERVERMEMORYKB, prefix + "Target Server Memory (KB).htm");
			tipsRes.Add(Tip.TEMPOBJ, prefix + "TEMPOBJ.htm");
			tipsRes.Add(Tip.THREADPOOL, prefix + "THREADPOOL.htm");
			tipsRes.Add(Tip.TOTALSERVERMEMORYKB, prefix + "Total Server Memory (KB).htm");
			tipsRes.Add(Tip.TRACEWRITE, prefix + "TRACEWRITE.htm");
			tipsRes.Add(Tip.TRANSACTIONSSEC, prefix + "Transactions sec.htm");
			tipsRes.Add(Tip.USERCONNECTIONS, prefix + "User Connections.htm");
			tipsRes.Add(Tip.WAITFOR, prefix + "WAITFOR.htm");
			tipsRes.Add(Tip.WORKFILESCREATEDSEC, prefix + "Workfiles Created sec.htm");
			tipsRes.Add(Tip.WORKTABLESCREATEDSEC, prefix + "Worktables Created sec.htm");
			tipsRes.Add(Tip.WRITELOG, prefix + "WRITELOG.htm");
			tipsRes.Add(Tip.WRITE_COMPLETION, prefix + "WRITE_COMPLETION.htm");
			tipsRes.Add(Tip.XACTLOCKINFO, prefix + "XACTLOCKINFO.htm");
			tipsRes.Add(Tip.XACT_OWN_TRANSACTION, prefix + "XACT_OWN_TRANSACTION.htm");
			tipsRes.Add(Tip.XE_LIVE_TARGET_TVF, prefix + "XE_LIVE_TARGET_TVF.htm");
			// Tip.EMPTY gets an empty name rather than a resource, so the constructor stores an
			// empty string for it and reads nothing.
			tipsRes.Add(Tip.EMPTY, "");
			// The order of these lines does not set any Tip value; values come from the enum
			// itself.
			tipsRes.Add(Tip.DATAIOUTILIZATION, prefix + "Data IO Utilization.htm");
			tipsRes.Add(Tip.DTUUTILIZATION, prefix + "DTU utilization.htm");
			tipsRes.Add(Tip.MEMORYUTILIZATION, prefix + "Memory utilization.htm");
		}

        /// <summary>
        /// Returns help text for a Tip. It reads the resource on the first request for that Tip and
        /// caches the result in tipsHash for later requests.
        /// </summary>
        public string this[Tip index]
        {
            get
            {
                // The Hashtable indexer yields null for a missing key, which marks a Tip that is
                // not cached yet.
                var returnValue = tipsHash[index] as string;
                if (returnValue == null)
                {
                    // Tip.EMPTY short-circuits to an empty string. Other values look up their
                    // resource name; a value with no entry passes null on, and
                    // GetHelperFromResources returns null for it.
                    returnValue = index == Tip.EMPTY ? string.Empty : GetHelperFromResources(tipsRes[index] as string);
                    // Stores the result even when it is null; a stored null is looked up again
                    // next time, because the test above cannot tell it from a miss.
                    tipsHash[index] = returnValue;
                }

                // Null only when the resource name was missing or no stream came back for it.
                return returnValue;
            }
        }

		/// <summary>
		/// Reads an embedded resource fully as text, or returns null when the name is null or no
		/// stream comes back.
		/// </summary>
		private static string GetHelperFromResources(string resource)
		{
            // Stays null unless both the name and the stream are present.
            string returnValue = null;
			if (resource != null)
			{
				// Turning the name into a stream is left to EmbeddedResources.
				Stream stream = EmbeddedResources.GetEmbeddedResource(resource);
				if (stream != null)
				{
					// Disposing the reader also disposes the stream it wraps. StreamReader decodes
					// as UTF-8 by default and switches only when a byte-order mark says otherwise.
					using (StreamReader reader = new StreamReader(stream))
					{
						returnValue = reader.ReadToEnd();
					}
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Normalizes the name through GetTipFromName and returns the cached text for the matching
		/// Tip, or an empty string when no Tip matches. For example, "Page Life Expectancy" becomes
		/// PAGELIFEEXPECTANCY and returns the contents of Page Life Expectancy.htm.
		/// </summary>
		public static string GetHelpText(string helperName)
		{
			Tip helperType = GetTipFromName(helperName);
			// Default result for names that match no Tip.
			string ret = string.Empty;

			// Only matched names touch Instance, so an unmatched name does not create the shared
			// instance or trigger its resource reads. The result can still be null when the
			// resource for a matched Tip is not found.
			if (helperType != Tip.EMPTY) ret = Instance[helperType];

			return ret;
		}

		/// <summary>
		/// Reports whether the normalized name matches a Tip member, stripping names the same way
		/// as GetTipFromName. Enum.IsDefined with a string checks member names only, so a numeric
		/// string such as "5" gives false here. A null name throws from Regex.Replace rather than
		/// returning false.
		/// </summary>
		public static bool HasHelp(string name)
		{
			// Must stay in step with the pattern in GetTipFromName.
			Regex rgx = new Regex("[ /%().]");

			name = rgx.Replace(name, "");
			// Hyphens are removed separately, as in GetTipFromName.
			name = name.Replace("-", "");

			// The name check is case-sensitive, so upper-casing first is what lets mixed-case
			// display names match the all-upper-case members.
			return (Enum.IsDefined(typeof(Tip), name.ToUpperInvariant()));
		}
	}
}
