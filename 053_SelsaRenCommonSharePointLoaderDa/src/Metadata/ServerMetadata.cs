/*
 * Gathers a snapshot of one farm server: hardware, OS, network, administrators and certificates
 * through WMI queries keyed by the server's Name, plus a table of SharePoint products, patchable
 * units and patches. The constructor runs LoadServerInfo, resolves the local server role and fills
 * SharePointProductsAndPatches. Installed software and updates are loaded only when their Load
 * methods are called. Service instances are filled by LoadTopology. Product rows are built by the
 * Fill methods, which all append to one shared list through AddRow, so their call order fixes the
 * row order.
 */
#region

#region

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Code.Resources;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

#endregion

#endregion

namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
    public class ServerMetadata : PersistedBaseItem
    {
        /// <summary>
        /// Bit masks tested against the integer returned by the patch's GetFlags method in
        /// FillPatchData. The first bit must be set for a patch to be listed; the second decides
        /// between Superseded and Installed.
        /// </summary>
        private const int PatchFlagFilePresent = 8;
        private const int PatchFlagSuperseded = 16;

        /// <summary>
        /// A null spObject skips every load step and leaves all lists null. The body runs after the
        /// base constructor, so the WMI calls below use whatever Name the base has set by then.
        /// </summary>
        internal ServerMetadata(object spObject) : base(spObject)
        {
            if (spObject != null)
            {
                // WMI loading runs before the product scan, so a failure here stops construction
                // before SharePointProductsAndPatches is created.
                LoadServerInfo();

                try
                {
                    // Maps the SharePoint role onto this project's ServerRole by name, ignoring
                    // case. Any parse failure, such as a name with no matching member, falls back
                    // to ServerRole.Invalid instead of failing construction.
                    LocalServerRole = (ServerRole)Enum.Parse(typeof(ServerRole), SPServer.LocalServerRole.ToString(), true);
                }
                catch
                {
                    LocalServerRole = ServerRole.Invalid;
                }

                // A fresh list is created here because FillSPProductsInfo and every helper below
                // it only append rows.
                SharePointProductsAndPatches = new List<SharePointProductInfo>();

                FillSPProductsInfo(SharePointProductsAndPatches);
            }
        }

        public List<CertificateMetadata> Certificates { get; internal set; }
        public List<DiskMetadata> Disks { get; internal set; }
        public List<SoftwareMetadata> InstalledSoftware { get; internal set; }
        public List<UpdateMetadata> InstalledUpdates { get; internal set; }
        public List<string> IPAddress { get; internal set; }
        public List<AdministratorMetadata> LocalAdministrators { get; internal set; }

        public ServerRole LocalServerRole { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal bool NeedsUpgradeIncludeChildren { get; set; }

        public string OperatingSystem { get; internal set; }
        public int OperatinSystemBitness { get; internal set; }
        public List<ProcessorMetadata> Processors { get; internal set; }
        public ServerRole Role { get; internal set; }

        [Topology]
        [Ignore]
        public List<ServiceInstanceMetadata> ServiceInstances { get; internal set; }

        public List<SharePointProductInfo> SharePointProductsAndPatches { get; internal set; }
        public UInt64 TotalPhysicalMemory { get; internal set; }

        public void LoadInstalledSoftwareInfo()
        {
            // Not called by the constructor, so InstalledSoftware stays null until a caller
            // requests it.
            InstalledSoftware = WMIHelper.GetListObjectValue<SoftwareMetadata>(Name, WMIQueries.SoftwareQuery);
        }

        public void LoadInstalledUpdatesInfo()
        {
            InstalledUpdates = WMIHelper.GetListObjectValue<UpdateMetadata>(Name, WMIQueries.UpdatesQuery);

            // Any exception while enriching the updates is swallowed, so InstalledUpdates keeps
            // the plain WMI result when that step fails.
            try
            {
                UpdatesHelper.InitializeUpdatesInfo(InstalledUpdates, Name);
            }
            catch
            {
                // ignored
            }
        }

        public void LoadServerInfo()
        {
            // Convert.ToUInt64 and Convert.ToInt32 return 0 for a null string and throw
            // FormatException for non-numeric text.
            TotalPhysicalMemory =
                Convert.ToUInt64(WMIHelper.GetStringValue(Name, WMIQueries.ComputerSystemQuery, WMIFields.TotalPhysicalMemory));
            OperatingSystem = WMIHelper.GetStringValue(Name, WMIQueries.OperatingSystemQuery, WMIFields.Caption);
            OperatinSystemBitness =
                Convert.ToInt32(WMIHelper.GetStringValue(Name, WMIQueries.CIMProcessorQuery, WMIFields.AddressWidth));
            IPAddress = WMIHelper.GetListStringValue(Name, WMIQueries.NetworkAdapterConfigQuery, WMIFields.IPAddress);
            Processors = WMIHelper.GetListObjectValue<ProcessorMetadata>(Name, WMIQueries.ProcessorsQuery);
            Disks = WMIHelper.GetListObjectValue<DiskMetadata>(Name, WMIQueries.DisksQuery);

            // Disks without a volume name get the label "Local Disk", so consumers never see an
            // empty name.
            foreach (var disks in Disks)
            {
                if (string.IsNullOrEmpty(disks.VolumeName))
                {
                    disks.VolumeName = "Local Disk";
                }
            }
            LocalAdministrators = WMIHelper.GetAdministrators(Name);
            Certificates = CertificatesHelper.GetServerCertificates(Name);
        }

        public override void LoadTopology(object spObject)
        {
            // The base load runs first, then spObject is cast directly to SPServer. A non-null
            // object of another type throws here, while null yields an empty ServiceInstances
            // list.
            base.LoadTopology(spObject);

            var spserver = (SPServer)spObject;

            var serviceInstances = new List<ServiceInstanceMetadata>();

            if (spserver != null && spserver.ServiceInstances != null)
                foreach (SPServiceInstance instance in spserver.ServiceInstances)
                {
                    serviceInstances.Add(ServiceHelper.ResolveServiceInstance(instance));
                }
            // The property is replaced wholesale on each call instead of being appended to.
            ServiceInstances = serviceInstances;
        }

        /// <summary>
        /// Populate generic installed product/fixes/patches info
        /// </summary>
        /// <param name="table"></param>
        protected void FillSPProductsInfo(List<SharePointProductInfo> table)
        {
            // The farm version string becomes the default Version for product rows.
            // FillProductData may later overwrite it with a unit's base version.
            var farm = SPFarm.Local;
            string farmVersion = farm.Version.ToString();

            //Get the server information
            var prodInfo = SPProductVersions.GetProductVersions(farm).GetServerProductInfo(Id);

            // Rows are added only when the server reports at least one product. Missing products
            // are appended before found ones, so they lead the table.
            if (prodInfo != null && prodInfo.Products != null && prodInfo.Products.Count > 0)
            {
                //Populate missing products/language packs
                FillMissingProductData(table, prodInfo, Name, farmVersion);
                //Populate found products/language packs
                FillProductData(table, prodInfo, Name, farmVersion);
            }
        }

        /// <summary>
        /// Returns the row it appended so a caller can edit it afterwards, as FillProductData does
        /// with a product row's Version.
        /// </summary>
        private SharePointProductInfo AddRow(List<SharePointProductInfo> table, string server, string skuName,
            string product, string version, string status)
        {
            SharePointProductInfo sharePointProductInfo = new SharePointProductInfo
                                                      {
                                                          Server = server,
                                                          SkuName = skuName,
                                                          Product = product,
                                                          Version = version,
                                                          Status = status
                                                      };

            table.Add(sharePointProductInfo);

            return sharePointProductInfo;
        }

        /// <summary>
        /// Get data for required/optional missing info
        /// This method is a bit interesting since the domain model isn't terribly structured.
        ///    required/optional is an attribute of a patch 
        ///    required/optional is an attribute of a patchableunit
        /// But when data is missing for a given product, we aren't enumerating at the level 
        ///    of the patchableunits to check required/missing
        /// We're enumerating at the product level, so we need to look inside the product 
        ///    to see if the patchable unit is required
        /// So we need to determine "is the patch required" by inspecting the patchable unit 
        /// This rule is optional/required is shared for all patches of a patchable unit
        /// </summary>
        /// <param name="table"></param>
        /// <param name="singleProd"></param>
        /// <param name="serverName"></param>
        /// <param name="skuName"></param>
        private void FillMissingPatchableUnitData(List<SharePointProductInfo> table, SPProduct singleProd,
                                                  string serverName, string skuName)
        {
            // Required units are listed before optional ones. Neither row has a version because
            // the unit is not installed on this server.
            foreach (SPPatchableUnitInfo unitInfo in singleProd.GetRequiredButMissingPatchableUnits(serverName))
            {
                // Create result info
                AddRow(table, serverName, skuName, unitInfo.DisplayName, null, 
                    SharePointPatchStatus.MissingRequired);
            }

            foreach (SPPatchableUnitInfo unitInfo in singleProd.GetOptionalMissingPatchableUnits(serverName))
            {

                // Create result info
                AddRow(table, serverName, skuName, unitInfo.DisplayName, null, 
                    SharePointPatchStatus.MissingOptional);
            }
        }

        private void FillMissingPatchData(List<SharePointProductInfo> table, SPPatchableUnitInfo unit, string serverName,
                                          string skuName)
        {
            List<SPPatchInfo> missingPatches = unit.GetMissingPatches(serverName);
            // A null or empty result adds nothing. Each missing patch adds a row carrying its
            // version and the literal status text "Missing Required".
            if (missingPatches == null || missingPatches.Count == 0)
                return;

            foreach (SPPatchInfo patch in missingPatches)
            {
                // Create result info
                AddRow(table, serverName, skuName, patch.PatchName, patch.Version.ToString(), 
                    "Missing Required");
            }
        }

        private void FillMissingProductData(List<SharePointProductInfo> table, SPServerProductInfo prodInfo,
                                            string serverName, string farmVersion)
        {
            // Products missing from server
            foreach (string missingProduct in prodInfo.RequiredButMissingProducts)
            {
                // Create result item
                AddRow(table, serverName, missingProduct, missingProduct, farmVersion,
                    SharePointPatchStatus.MissingRequired);
            }

            // Optional products missing from server
            foreach (string missingOptionalProduct in prodInfo.OptionalMissingProducts)
            {
                // Create result item
                AddRow(table, serverName, missingOptionalProduct, missingOptionalProduct, farmVersion,
                    SharePointPatchStatus.MissingOptional);
            }
        }

        private void FillPatchData(List<SharePointProductInfo> table, SPPatchableUnitInfo unit,
                                   SPServerProductInfo prodInfo,
                                   string skuName)
        {
            List<SPPatchInfo> patches = unit.PatchesByVersion;
            Version baseVer = unit.BaseVersionOnServer(prodInfo.ServerId);

            // Walks PatchesByVersion from its last entry back to its first, so rows appear in the
            // reverse of that list's order.
            for (int i = patches.Count - 1; i >= 0; i--)
            {
                SPPatchInfo patch = patches[i];
                // InstalledOnServer and GetFlags are looked up by reflection with public and
                // non-public binding, then invoked with the server id. Patches not installed on
                // this server are skipped.
                if ((bool)patch.GetType().GetMethod("InstalledOnServer", System.Reflection.BindingFlags.Instance |  System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(patch, new object[] { prodInfo.ServerId }))
                {
                    var flags = (int) patch.GetType().GetMethod("GetFlags", System.Reflection.BindingFlags.Instance |  System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(patch, new object[]{prodInfo.ServerId});
                    // Only patches with the file-present bit produce a row.
                    if ((flags & PatchFlagFilePresent) != 0)
                    {
                        bool isSuperseded = ((flags & PatchFlagSuperseded) != 0);
                        // A superseded patch older than the unit's base version is dropped. With a
                        // base of 2.0, a superseded 1.5 is skipped, while a superseded 2.5 becomes
                        // a Superseded row. A patch that is not superseded is always listed as
                        // Installed.
                        if (!isSuperseded || !(patch.Version < baseVer))
                        {
                            string patchStatus = isSuperseded ? SharePointPatchStatus.Superseded : SharePointPatchStatus.Installed;

                            {
                                // Create result item
                                AddRow(table, prodInfo.ServerName, skuName, 
                                    patch.PatchName, patch.Version.ToString(), patchStatus);
                            }
                        }

                    }
                }
            }
        }

        private void FillProductData(List<SharePointProductInfo> table, SPServerProductInfo prodInfo, string serverName,
                                     string farmVersion)
        {
            List<string> products = prodInfo.Products;
            // Products and, below, unit names are sorted in place so rows appear alphabetically.
            products.Sort();
            foreach (string productName in products)
            {
                // Create result item (edit version with farm version by default)
                SharePointProductInfo item = AddRow(table, serverName, productName, productName, farmVersion,
                    SharePointPatchStatus.Installed);

                // Each product's installed units are listed in name order, and each unit's patches
                // follow that unit.
                SPProduct singleProd = prodInfo.GetSingleProductInfo(productName);

                List<string> patchableUnitNames = singleProd.PatchableUnitDisplayNames;
                patchableUnitNames.Sort();
                foreach (string unitName in patchableUnitNames)
                {
                    List<SPPatchableUnitInfo> unitsInstalled = singleProd.GetPatchableUnitInfoByDisplayName(unitName);

                    foreach (SPPatchableUnitInfo singleUnit in unitsInstalled)
                    {
                        // Units not installed on this server produce no row and no patch rows.
                        if ((bool)singleUnit.GetType().GetMethod("InstalledOnServer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(singleUnit, new object[]{prodInfo.ServerId}))
                        {
                            string unitVersion = singleUnit.BaseVersionOnServer(prodInfo.ServerId).ToString();
                            // A separate unit row is added unless the product has exactly one unit
                            // name, that name is empty and it has exactly one unit. In that
                            // single, unnamed case no row is added; instead the product row's
                            // version becomes the unit's base version, so it may show 1.2 instead
                            // of the farm version.
                            if (!string.IsNullOrEmpty(unitName) || 1 != patchableUnitNames.Count ||
                                1 != unitsInstalled.Count)
                            {
                                // Create result item
                                AddRow(table, serverName, productName, unitName, unitVersion,
                                    SharePointPatchStatus.Installed);
                            }
                            else
                            {
                                item.Version = unitVersion;
                            }

                            // Missing patches for the unit are listed before its installed or
                            // superseded patches.
                            FillMissingPatchData(table, singleUnit, serverName, productName);
                            FillPatchData(table, singleUnit, prodInfo, productName);
                        }
                    }
                }

                // Missing patchable units are appended after all of the product's installed units.
                FillMissingPatchableUnitData(table, singleProd, serverName, productName);
            }
        }
    }
}
