/*
 * Gathers the switches that control loading and script generation. Include and Suppress flags
 * shape the output text. Ignore flags name kinds of difference to leave out. Load flags choose
 * which object classes are read. Compatibility level, encoding and parser-related settings
 * complete the set. Every option can be read and written except Load, which only has a getter and
 * exposes a LoadOption.
 */
using System.Collections.Concurrent;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// contains whole set of properties that control
	/// the process of list populating and script generation
	/// </summary>
	public interface IScriptingOptions
	{
		//Scripting options
		bool IncludeTriggers{get;set;}
		bool IncludeXmlIndexes{get;set;}
		bool IncludeError{get;set;}
		bool UseComplexErrorHandlingBlock{get;set;}
		string Author{get;set;}
		string Legal{get;set;}
		bool SuppressScriptHeader{get;set;}
		bool SuppressComments{get;set;}
		bool SuppressPrintStatements{get;set;}

		/// <summary>
		/// IgnoreCaseInNames and IgnoreCase are separate settings and can be set independently.
		/// </summary>
		bool IgnorePermissions { get; set; }
		bool IgnoreANSIOptions{get;set;}
		bool IgnoreAnsiPadding{get;set;}
		bool IgnoreCaseInNames {get;set;}
		bool IgnoreExtendedProperties {get;set;}
		bool IgnoreComments {get;set;}
		bool IgnoreSpace {get;set;}
		bool IgnoreCase {get;set;}
		bool IgnoreBoundDefaults {get;set;}
		bool IgnoreBoundRules {get;set;}
		bool IgnoreCollations{get;set;}
		bool IgnoreColumnOrders {get;set;}
		bool IgnoreChecks{get;set;}
		bool IgnoreDefaults {get;set;}
		bool IgnoreConstraintNames {get;set;}
		bool IgnoreFileGroups {get;set;}
		bool IgnoreForeignKeys {get;set;}
		bool IgnoreFullTextIndexes {get;set;}
		bool IgnoreIndexesName{get;set;}
		bool IgnoreIndexes {get;set;}
		bool IgnorePrimaryKeys {get;set;}  
		bool IgnoreSecondaryAttributes{get;set;}
		bool IgnoreStatistics {get;set;}
		bool IgnoreUniques {get;set;}
		bool IgnoreUserDefinedDataTypes {get;set;}
		bool IgnoreXmlSchemaCollection {get;set;}
		/// <summary>
		/// Holds one of the four IncludingOwners modes; ManageOwners is a separate flag.
		/// </summary>
		IncludingOwners IncludingOwnersType {get;set;}
		bool ManageOwners {get;set;}    
		bool IgnoreEnabledState {get;set;}
		bool DontScriptFulltextIndexesInsideTable {get;set;}

		//Load options
		bool LoadAppRoles {get;set;}
		bool LoadDataTypes {get;set;}
		bool LoadDefaults {get;set;}
		bool LoadFunctions {get;set;}
		bool LoadProcedures {get;set;}
		bool LoadRoles {get;set;}
		bool LoadRules {get;set;}
		//2008 version support
		bool LoadSequences {get;set;}
		bool LoadSearchPropertyList {get;set;}
		bool LoadTables{get;set;}
		bool LoadTriggers {get;set;}
		bool LoadUsers {get;set;}
		bool LoadViews {get;set;}

		//SQL 2000-2005-2008
		bool LoadAlerts {get;set;}
		bool LoadBackupDevicies {get;set;}
		bool LoadJobs {get;set;}
		bool LoadJobHistories {get;set;}
		bool LoadLinkedServers {get;set;}
		bool LoadLogins {get;set;}
		bool LoadServerRoles {get;set;}
		bool LoadOperators {get;set;}
		/// <summary>
		/// The only get-only member of this interface; it returns a LoadOption value.
		/// </summary>
		LoadOption Load{get;}
		bool LightLoadingWithoutScript {get;set;}
		/// <summary>
		/// indicates if object property dependences 
		/// need to be refrenshed 
		/// </summary>
		bool DontFreeBeforeReload {get;set;}

		/// <summary>
		/// indicates type of a script represented by this element
		/// </summary>
		ObjectScriptType ScriptType {get;set;}
		
		//compatibility options
		bool Is2kCompatible {get;set;}
		System.Text.Encoding ScriptEncoding {get;set;}
		//compatibility settings
		ScriptCompatibilityLevel ScriptCompatibility {get;set;}
		/// <summary>
		/// ScriptCompatibility and RequiredScriptCompatibility are two separate
		/// ScriptCompatibilityLevel settings.
		/// </summary>
		ScriptCompatibilityLevel RequiredScriptCompatibility {get;set;}

		//parsing option
		bool AddOwnerCommentForParser {get;set;}
		bool UseMultilineOwnerCommentForParser {get;set;}
		bool AlwaysCreate2005Objects {get;set;}
		bool ScriptAssemblyFiles { get;set;}
		bool IgnoreAuthorization {get;set;}
		bool IgnoreChangeTracking {get;set;}
		//parsing option
		bool EnforceSyncingSubobjectsNames{get;set;}		
		bool UseBlankDelimiter {get;set;}
		bool CheckForExistence {get;set;}
		bool DontDropPermissions {get;set;}      
		//Parsing option
		bool DontScriptTriggersAndProcedures{get;set;}
		
		bool IgnoreOptions {get;set;}
		//loading
		bool LoadSystemObjects {get;set;}
		bool IgnoreFillfactor {get;set;}
		bool IgnoreIndexSortOrder {get;set;}
		bool IgnoreIndexLock {get;set;}
		bool IgnoreIndexFilter {get;set;}
		bool IgnoreIndexSpatial {get;set;}
		bool IgnoreNotForReplication {get;set;}
		bool IgnoreWithNoCheck {get;set;}
		bool IgnoreForeignKeysActions {get;set;}
		bool IgnoreIdentitySeedAndIncrement {get;set;}
		bool IgnoreIdentity {get;set;}
		bool IgnoreReplicationTriggers {get;set;}
		bool IgnoreDmlTriggersOrder {get;set;}
		bool IgnoreLoadingErrors {get;set;}
		bool IgnoreLockEscalation {get;set;}
		bool IgnoreDataCompression {get;set;}
		bool IgnoreWithEncryption {get;set;}
		bool LoadCLRObjects { get; set;}
		/// <summary>
		/// AddWithEncryption and IgnoreWithEncryption are independent flags; IScriptFormatProvider
		/// also has an AddWithEncryption method and an OnAddWithEncryption event.
		/// </summary>
		bool AddWithEncryption {get;set;}
		bool UseMappedOwners {get;set;}
		bool UseMultiLineTransactionStatement {get;set;}
		bool DontDropReferencesForTables {get;set;}
		bool ScriptSystemObjectsForParser {get;set;}
		bool AlwaysLoadUsersAndSchemas {get;set;}
		
		bool UseFnListExtendedProperty {get;set;}

		//compare option place holder	
		XmlDocument AsXml{get;set;}

	}
}
