/*
 * A flag set of source kinds, with one bit per concrete kind from bit 0 to bit 18. Composite
 * members OR related bits together so that one mask covers a whole family. HasFlag on a composite
 * needs every bit to be set, so to test membership in any kind use (value & mask) != 0.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    using System;

    [Flags]
    public enum SourceType
    {
        DbEngine = 1 << 0,
        SSIS = 1 << 1,
        Package = 1 << 2,
        SQLServerPackage = 1 << 3,
        SsasMultidimensional = 1 << 4,
        SsasTabular = 1 << 5,
        /// <summary>
        /// Ssas is 16 | 32 = 48.
        /// </summary>
        Ssas = SsasMultidimensional | SsasTabular,
        SsrsLocal = 1 << 6,
        SsrsNativeWeb = 1 << 7,
        SsrsSharePoint = 1 << 8,
        SSISDBCatalog = 1 << 9,
        SsisProjectFile = 1 << 10,
        SsisSolutionFile = 1 << 11,
        SsisCompiledProjectFile = 1 << 12,
        DbSnapshot = 1 << 13,
        TableauServer = 1 << 14,
        TableauOnline = 1 << 15,
        /// <summary>
        /// Tableau is 16384 | 32768 = 49152.
        /// </summary>
        Tableau = TableauServer | TableauOnline,
        SharePointFarm = 1 << 16,
        ServerEngine = 1 << 17,
        ServerEngineSnapshot = 1 << 18,
        /// <summary>
        /// SsrsServer is 128 | 256 = 384, and Ssrs then adds SsrsLocal for 64 | 384 = 448.
        /// </summary>
        SsrsServer = SsrsNativeWeb | SsrsSharePoint,
        Ssrs = SsrsLocal | SsrsServer,
        /// <summary>
        /// Database is 1 | 8192 = 8193; it excludes ServerEngineSnapshot.
        /// </summary>
        Database = DbEngine | DbSnapshot
    }
}
