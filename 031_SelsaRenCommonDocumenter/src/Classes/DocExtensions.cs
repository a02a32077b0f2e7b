using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes
{
	/// <summary>Extensions for Common Documenter</summary>
	public static class DocExtensions
	{
		#region Extensions

		/// <summary>Gets the SSAS database image name based on the SSAS server mode</summary>
		/// <param name="serverMode">Indicates the SSAS server mode</param>
		/// <returns>Image name</returns>
		public static string GetSsasDatabaseImage(this SsasServerMode serverMode)
		{
			// Multidimensional and tabular databases share a source kind family but differ in
			// icon, so the mode picks the file.
			switch (serverMode)
			{
				case SsasServerMode.Multidimensional:
					return "MULTIDIMENSIONAL_DATABASE.png";
				case SsasServerMode.Tabular:
					return "TABULAR_DATABASE.png";
				// Every mode other than Multidimensional falls back to the tabular image, so an
				// unrecognised mode still yields an existing file name rather than null.
				default:
					return "TABULAR_DATABASE.png";
			}
		}

		/// <summary>Gets the SSAS server image name based on the SSAS server mode</summary>
		/// <param name="serverMode">Indicates the SSAS server mode</param>
		/// <returns>Image name</returns>
		public static string GetSsasServerImage(this SsasServerMode serverMode)
		{
			// Server icons follow the same mode split as the database icons above.
			switch (serverMode)
			{
				case SsasServerMode.Multidimensional:
					return "MULTIDIMENSIONAL_SERVER.png";
				case SsasServerMode.Tabular:
					return "TABULAR_SERVER.png";
				// As with the database image, any mode other than Multidimensional shows the
				// tabular server image, keeping this choice in step with ToSourceType's fallback.
				default:
					return "TABULAR_SERVER.png";
			}
		}

		/// <summary>Indicates whether selected options are balanced</summary>
		/// <param name="presets">Indicates which options preset is selected</param>
		/// <returns>true if balanced is selected</returns>
		public static bool IsBalanced(this OptionPresets presets)
			=> presets == OptionPresets.Balanced;

		/// <summary>Indicates whether the selected theme is Colorful</summary>
		/// <param name="theme">Indicates the selected theme</param>
		/// <returns>true if Colorful theme is selected</returns>
		public static bool IsColorful(this AppColorTheme theme)
			=> theme == AppColorTheme.Colorful;

		/// <summary>Indicates whether the selected options are custom</summary>
		/// <param name="presets">Indicates which options preset is selected</param>
		/// <returns>true if custom is selected</returns>
		public static bool IsCustom(this OptionPresets presets)
			=> presets == OptionPresets.Custom;

		/// <summary>Indicates whether the selected theme is Dark</summary>
		/// <param name="theme">Indicates the selected theme</param>
		/// <returns>true if Dark theme is selected</returns>
		public static bool IsDark(this AppColorTheme theme)
			=> theme == AppColorTheme.Dark;

		/// <summary>Indicates whether source type is database</summary>
		/// <param name="sourceType">Source type to check</param>
		/// <returns>true if source type is database</returns>
		public static bool IsDatabase(this SourceType sourceType)
			=> sourceType == SourceType.DbEngine || sourceType == SourceType.DbSnapshot;

		/// <summary>Indicates whether source type is database snapshot</summary>
		/// <param name="sourceType">Source type to check</param>
		/// <returns>true if source type is database snapshot</returns>
		public static bool IsDatabaseSnapshot(this SourceType sourceType)
			=> sourceType == SourceType.DbSnapshot;

		/// <summary>Indicates whether the data source type is database</summary>
		/// <param name="dataSource">Data source to check</param>
		/// <returns>true if the data source is database</returns>
		public static bool IsDb(this DataSource dataSource)
			=> IsDatabase(dataSource.SourceType);

		/// <summary>Indicates whether the selected options are fast</summary>
		/// <param name="presets">Indicates which options preset is selected</param>
		/// <returns>true if fast is selected</returns>
		public static bool IsFast(this OptionPresets presets)
			=> presets == OptionPresets.Fast;

		/// <summary>Indicates whether database type is live</summary>
		/// <param name="baseDb">Database instance to check</param>
		public static bool IsLive(this BaseDocDatabase baseDb)
			=> baseDb is LiveDatabase;

		/// <summary>Indicates whether source type is live database</summary>
		/// <param name="sourceType">Source type to check</param>
		/// <returns>true if source type is live database</returns>
		public static bool IsLiveDatabase(this SourceType sourceType)
			=> sourceType == SourceType.DbEngine;

		/// <summary>Indicates whether source type is server engine</summary>
		/// <param name="sourceType">Source type to check</param>
		/// <returns>true if source type is server engine</returns>
		public static bool IsServerEngine(this SourceType sourceType)
			=> sourceType == SourceType.ServerEngine;

		/// <summary>Indicates whether the data source type is server engine</summary>
		/// <param name="dataSource">Data source to check</param>
		/// <returns>true if the data source is server engine</returns>
		public static bool IsServerEngine(this DataSource dataSource)
			=> IsServerEngine(dataSource.SourceType);

		/// <summary>Indicates whether source type is SharePoint</summary>
		/// <param name="sourceType">Source type to check</param>
		/// <returns>true when source type is SharePoint</returns>
		public static bool IsSharePoint(this SourceType sourceType)
			=> sourceType == SourceType.SharePointFarm;

		/// <summary>Indicates whether the data source type is SharePoint</summary>
		/// <param name="dataSource">Data source to check</param>
		/// <returns>true if the data source is SharePoint</returns>
		public static bool IsSharePoint(this DataSource dataSource)
			=> IsSharePoint(dataSource.SourceType);

		/// <summary>Indicates whether the selected options are slow</summary>
		/// <param name="presets">Indicates which options preset is selected</param>
		/// <returns>true if slow is selected</returns>
		public static bool IsSlow(this OptionPresets presets)
			=> presets == OptionPresets.Slow;

		/// <summary>Indicates whether database type is snapshot</summary>
		/// <param name="baseDb">Database instance to check</param>
		public static bool IsSnapshot(this BaseDocDatabase baseDb)
			=> !(baseDb is LiveDatabase);

		/// <summary>Indicates whether source type is SSAS</summary>
		/// <param name="sourceType">Source type to check</param>
		/// <returns>true when any SSAS source type</returns>
		public static bool IsSsas(this SourceType sourceType)
		{
			// Both mode-specific kinds and the generic SourceType.Ssas count, so a source stays
			// SSAS before and after its server mode is known; a new SSAS kind must be added here
			// or it reads as non-SSAS.
			switch (sourceType)
			{
				case SourceType.SsasMultidimensional:
				case SourceType.SsasTabular:
				case SourceType.Ssas:
					return true;
				default:
					return false;
			}
		}

		/// <summary>Indicates whether the data source type is SSAS</summary>
		/// <param name="dataSource">Data source to check</param>
		/// <returns>true when SSAS source type</returns>
		public static bool IsSsas(this DataSource dataSource)
			=> IsSsas(dataSource.SourceType);

		/// <summary>Indicates whether the source type is SSIS</summary>
		/// <param name="sourceType">Source type to check</param>
		/// <returns>true when any SSIS source type</returns>
		public static bool IsSsis(this SourceType sourceType)
		{
			// This list is the only place that decides which kinds are SSIS; a new package,
			// project or catalog kind left out here is treated as non-SSIS by every caller,
			// including the DataSource overload.
			switch (sourceType)
			{
				case SourceType.Package:
				case SourceType.SQLServerPackage:
				case SourceType.SSIS:
				case SourceType.SSISDBCatalog:
				case SourceType.SsisCompiledProjectFile:
				case SourceType.SsisProjectFile:
				case SourceType.SsisSolutionFile:
					return true;
				default:
					return false;
			}
		}

		/// <summary>Indicates whether the data source type is SSIS</summary>
		/// <param name="dataSource">Data source to check</param>
		/// <returns>true when any SSIS source type</returns>
		public static bool IsSsis(this DataSource dataSource)
			=> IsSsis(dataSource.SourceType);

		/// <summary>Indicates whether the source type is SSRS</summary>
		/// <param name="sourceType">Source type to check</param>
		/// <returns>true when any SSRS source type</returns>
		public static bool IsSsrs(this SourceType sourceType)
		{
			// Local, native web, server and SharePoint-hosted reports all count, as does the
			// generic Ssrs kind; SsrsSharePoint is SSRS here while IsSharePoint is true only for
			// SharePointFarm, so the two checks never overlap.
			switch (sourceType)
			{
				case SourceType.SsrsLocal:
				case SourceType.SsrsNativeWeb:
				case SourceType.SsrsServer:
				case SourceType.SsrsSharePoint:
				case SourceType.Ssrs:
					return true;
				default:
					return false;
			}
		}

		/// <summary>Indicates whether the data source type is SSRS</summary>
		/// <param name="dataSource">Data source to check</param>
		/// <returns>true when any SSRS source type</returns>
		public static bool IsSsrs(this DataSource dataSource)
			=> IsSsrs(dataSource.SourceType);

		/// <summary>Indicates whether the source type is Tableau</summary>
		/// <param name="sourceType">Source type to check</param>
		/// <returns>true when any Tableau source type</returns>
		public static bool IsTableau(this SourceType sourceType)
			=> sourceType == SourceType.TableauOnline || sourceType == SourceType.TableauServer;

		/// <summary>Indicates whether the data source type is Tableau</summary>
		/// <param name="dataSource">Data source to check</param>
		/// <returns>true when any Tableau source type</returns>
		public static bool IsTableau(this DataSource dataSource)
			=> IsTableau(dataSource.SourceType);

		/// <summary>Indicates whether the selected theme is White</summary>
		/// <param name="theme">Indicates the selected theme</param>
		/// <returns>true if White theme is selected</returns>
		public static bool IsWhite(this AppColorTheme theme)
			=> theme == AppColorTheme.White;

		/// <summary>Convert SSAS server mode to corresponding source type</summary>
		/// <returns>Corresponding source type</returns>
		public static SourceType ToSourceType(this SsasServerMode serverMode)
		{
			// Multidimensional becomes SsasMultidimensional and Tabular becomes SsasTabular; the
			// result always satisfies IsSsas.
			switch (serverMode)
			{
				case SsasServerMode.Multidimensional:
					return SourceType.SsasMultidimensional;
				case SsasServerMode.Tabular:
					return SourceType.SsasTabular;
				// Any server mode other than Multidimensional, including values added to the enum
				// later or unnamed casts, maps to SsasTabular, so callers never get the generic
				// SourceType.Ssas from this method.
				default:
					return SourceType.SsasTabular;
			}
		}

		#endregion Extensions
	}
}
