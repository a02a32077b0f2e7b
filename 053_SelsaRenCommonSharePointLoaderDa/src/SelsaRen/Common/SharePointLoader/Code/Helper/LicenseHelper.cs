/*
 * Maps a list of installed product GUIDs to a single FarmEdition. It tests fixed groups of GUIDs
 * in a set order and returns the edition of the first group with any member present in the list.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using Microsoft.SharePoint;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    /// <summary>
    /// Provides farm licenses helper methods
    /// </summary>
    public static class LicenseHelper
    {
        /// <summary>
        /// Gets correct farm edition from specified products list
        /// </summary>
        /// <param name="products">Products list to resolve</param>
        /// <returns>Resolved farm edition</returns>
        public static FarmEdition GetFarmEdition(List<Guid> products)
        {
            // A null list gets the same result as a list with no recognised products.
            if (products == null) return FarmEdition.Foundation;

            // Order decides the result when several groups match: a list holding one GUID from
            // this first group and one from the Standard group returns Enterprise, because
            // checking stops at the first match. Each test is a linear Contains over the list.
            if (products.Contains(new Guid("D5595F62-449B-4061-B0B2-0CBAD410BB51")) ||
              products.Contains(new Guid("B7D84C2B-0754-49E4-B7BE-7EE321DCE0A9")) ||
              products.Contains(new Guid("EC94B650-6455-46FC-BC70-293A6A3898A0")) ||
              products.Contains(new Guid("716578D2-2029-4FF2-8053-637391A7E683")))
            {
                return FarmEdition.Enterprise;
            }
            else if (products.Contains(new Guid("88BED06D-8C6B-4E62-AB01-546D6005FE97")) ||
              products.Contains(new Guid("298A586A-E3C1-42F0-AFE0-4BCFDC2E7CD0")) ||
              products.Contains(new Guid("7F361AF8-17D5-4E98-B95C-31B50777F27F")) ||
              products.Contains(new Guid("5DB351B8-C548-4C3C-BFD1-82308C9A519B")))
            {
                // Trial groups are checked after their full counterparts, so a list with both an
                // Enterprise and an EnterpriseTrial GUID resolves to Enterprise.
                return FarmEdition.EnterpriseTrial;
            }
            else if (products.Contains(new Guid("3FDFBCC8-B3E4-4482-91FA-122C6432805C")) ||
              products.Contains(new Guid("C5D855EE-F32B-4A1C-97A8-F0A28CE02F9C")) ||
              products.Contains(new Guid("760115A6-CAC6-4332-A753-4FFCD48E55AC")) ||
              products.Contains(new Guid("4F593424-7178-467A-B612-D02D85C56940")))
            {
                return FarmEdition.Standard;
            }
            else if (products.Contains(new Guid("B2C0B444-3914-4ACB-A0B8-7CF50A8F7AA0")) ||
              products.Contains(new Guid("CBF97833-C73A-4BAF-9ED3-D47B3CFF51BE")) ||
              products.Contains(new Guid("AFE6DC2F-8CC3-4DD6-A041-9D61EF1A7552")) ||
              products.Contains(new Guid("642FB36F-0459-4E42-B1E4-5D7AFDC900C3")))
            {
                return FarmEdition.StandardTrial;
            }
            else if (products.Contains(new Guid("ED21638F-97FF-4A65-AD9B-6889B93065E2")) ||
              products.Contains(new Guid("35466B1A-B17B-4DFB-A703-F74E2A1F5F5E")) ||
              products.Contains(new Guid("2A4BD395-D598-491C-803A-14F01FB8AFAB")))
            {
                // Reached only when no Enterprise or Standard GUID (full or trial) matched, so a
                // list that also holds one of those never resolves to ProjectServer.
                return FarmEdition.ProjectServer;
            }
            else if (products.Contains(new Guid("84902853-59F6-4B20-BC7C-DE4F419FEFAD")) ||
              products.Contains(new Guid("BC7BAF08-4D97-462C-8411-341052402E71")) ||
              products.Contains(new Guid("D18832CC-8F17-4E66-87FB-9252456BBA4C")))
            {
                return FarmEdition.ProjectServerTrial;
            }
            else if (products.Contains(new Guid("08460AA2-A176-442C-BDCA-26928704D80B")))
            {
                return FarmEdition.SearchServer;
            }
            else if (products.Contains(new Guid("BC4C1C97-9013-4033-A0DD-9DC9E6D6C887")))
            {
                return FarmEdition.SearchServerTrial;
            }
            else if (products.Contains(new Guid("D6B57A0D-AE69-4A3E-B031-1F993EE52EDC")))
            {
                return FarmEdition.OfficeOnlineServer;
            }
            else if (products.Contains(new Guid("926E4E17-087B-47D1-8BD7-91A394BC6196")))
            {
                return FarmEdition.OfficeWebApp;
            }
            else
            {
                // An empty list, or one whose GUIDs match none of the groups above, falls back to
                // Foundation, the same result as null.
                return FarmEdition.Foundation;
            }
        }
    }
}
