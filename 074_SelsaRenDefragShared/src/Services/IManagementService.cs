using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Models;

namespace SelsaRen.Defrag.Shared.Services
{
	/// <summary>
	/// Service contract for management service
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/defrag")]
	public interface IManagementService : IDisposable
	{
		/// <summary>
		/// Has no OperationContract, so it is not exposed over WCF and stays local to the
		/// implementation.
		/// </summary>
		IManagementService Create();

		/// <summary>
		/// Refresh management servers
		/// </summary>
		[OperationContract]
		Task<Guid> RefreshServersAsync(bool recursive, ScanDensity scanDensity);

		/// <summary>
		/// Refresh management server
		/// </summary>
		[OperationContract]
		Task<Guid> RefreshServerAsync(int serverId, bool recursive, ScanDensity scanDensity);

		/// <summary>
		/// Refresh database
		/// </summary>
		[OperationContract]
		Task<Guid> RefreshDatabasesAsync(int serverId, bool recursive, ScanDensity scanDensity);

		/// <summary>
		/// Refresh table
		/// </summary>
		[OperationContract]
		Task<Guid> RefreshTablesAsync(ScanDensity scanDensity, int databaseId, bool recursive);

		/// <summary>
		/// Refresh indices
		/// </summary>
		[OperationContract]
		Task RefreshIndicesAsync(int tableId, ScanDensity scanDensity);

		/// <summary>
		/// Refresh index
		/// </summary>
		[OperationContract]
		Task RefreshIndexAsync(int indexId, ScanDensity scanDensity);

		/// <summary>
		/// Analyze indices
		/// </summary>
		[OperationContract]
		Task AnalyzeIndicesAsync(
			ScanDensity scanDensity, int? serverId = null, int? databaseId = null, int? tableId = null, int? indexId = null);

		/// <summary>
		/// Reorganize indices
		/// </summary>
		[OperationContract]
		Task ReorganizeIndicesAsync(
			ScanDensity scanDensity, int? serverId = null, int? databaseId = null, int? tableId = null, int? indexId = null);

		/// <summary>
		/// Rebuild indices
		/// </summary>
		[OperationContract]
		Task RebuildIndicesAsync(
			ScanDensity scanDensity, int? serverId = null, int? databaseId = null, int? tableId = null, int? indexId = null, bool fillFactor = false);

		/// <summary>
		/// Rebuild online indices
		/// </summary>
		[OperationContract]
		Task RebuildOnlineIndicesAsync(
			ScanDensity scanDensity, int? serverId = null, int? databaseId = null, int? tableId = null, int? indexId = null, bool fillFactor = false);

		/// <summary>
		/// Delete Duplicate indices
		/// </summary>
		[OperationContract]
		Task DeleteDuplicateAsync(
			ScanDensity scanDensity, int? serverId = null, int? databaseId = null, int? tableId = null, int? indexId = null);

		/// <summary>
		/// Called from the WCF client when new policy record has been added.
		/// </summary>
		[OperationContract]
		Task NotifyPolicyAddedAsync(int policyId);

		/// <summary>
		/// Called from the WCF client when policy record has been updated.
		/// </summary>
		[OperationContract]
		Task NotifyPolicyUpdatedAsync(int policyId);

		/// <summary>
		/// Called from the WCF client when policy record has been deleted.
		/// </summary>
		[OperationContract]
		Task NotifyPolicyDeletedAsync(int policyId);

		/// <summary>
		/// Called from the WCF client to start execution of the passed policy.
		/// </summary>
		[OperationContract]
		Task RunPolicyAsync(int policyId);

		/// <summary>
		/// Called from the WCF client to cancel execution of the passed policy.
		/// </summary>
		[OperationContract]
		Task CancelPolicyExecution(int policyId);

		/// <summary>
		/// Awaiting the returned task on the client waits for the agent's reply.
		/// </summary>
		[OperationContract]
		Task CheckConnectionAsync(string connectionString);

		/// <summary>
		/// Takes a Guid returned by one of the Refresh or GetDuplicates calls.
		/// </summary>
		[OperationContract]
		Task<bool> CheckOperationStatusAsync(Guid operationId);

		/// <summary>
		/// The client sends its version number to the agent for comparison.
		/// </summary>
		[OperationContract]
		bool CheckAgentVersion(int version);

		/// <summary>
		/// The member name is part of the operation contract, so renaming it changes the wire
		/// operation.
		/// </summary>
		[OperationContract]
		int ReturnAgnetVersion();

		/// <summary>
		/// Properties cannot be WCF operations, so this value is not visible to remote callers.
		/// </summary>
		bool TaskRunning { get; set; }

		/// <summary>
		/// Returns an operation id whose progress can be polled with CheckOperationStatusAsync.
		/// </summary>
		[OperationContract]
		Task<Guid> GetDuplicates(int serverId, ScanDensity scanDensity);

		[OperationContract]
		Task<Guid> GetDuplicatesForDatabase(int serverId, int sqlId, ScanDensity scanDensity);

		/// <summary>
		/// Null entries are allowed in the database id list.
		/// </summary>
		[OperationContract]
		Task<ResourcesModel> GetResources(string server, List<int?> databaseId);
	}
}
