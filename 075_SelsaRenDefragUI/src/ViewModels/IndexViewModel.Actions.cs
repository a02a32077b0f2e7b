using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.UI.ViewModels
{
	/// <summary>
	/// The agent's actions on this one index, through the management service.
	/// </summary>
	public partial class IndexViewModel
	{
		public async Task AnalyzeAsync(ScanDensity scanDensity)
		{
			using (var managementService = Program.Services.ManagementServiceFactory.Create())
				await managementService.AnalyzeIndicesAsync(scanDensity, indexId: Id);
		}

		public async Task ReorganizeAsync(ScanDensity scanDensity)
		{
			using (var managementService = Program.Services.ManagementServiceFactory.Create())
				await managementService.ReorganizeIndicesAsync(scanDensity, indexId: Id);
		}

		public async Task RebuildAsync(ScanDensity scanDensity, bool fillFactor)
		{
			using (var managementService = Program.Services.ManagementServiceFactory.Create())
				await managementService.RebuildIndicesAsync(scanDensity, indexId: Id, fillFactor: fillFactor);
		}

		public async Task RebuildOnlineAsync(ScanDensity scanDensity, bool fillFactor)
		{
			using (var managementService = Program.Services.ManagementServiceFactory.Create())
				await managementService.RebuildOnlineIndicesAsync(scanDensity, indexId: Id, fillFactor: fillFactor);
		}

		/// <summary>Drops this duplicate index; the table is not analysed again (the first scan density).</summary>
		public async Task DeleteDuplicateAsync()
		{
			using (var managementService = Program.Services.ManagementServiceFactory.Create())
				await managementService.DeleteDuplicateAsync(ScanDensity.Limited, indexId: Id);
		}
	}
}
