/*
 * Builds a scrollable panel of grouped option editors bound to a
 * SelsaRen.Diff.Engine.Options.Options instance, and moves option values between that object, the
 * editors and a ComparisonOptions.xml file. Init creates each Group with its option controls,
 * registers the top-level groups in m_groups and docks them into pnlMain; validating, setting
 * defaults, loading and saving then just iterate m_groups. Editors tied to comparison settings
 * call CompareOptionsChangedCallback, which writes every group's editor values back into Options
 * and then raises the options-changed notification. LoadFromXml replaces the Options contents from
 * disk and pushes them into the editors, while SaveToXml serializes Options back out; the
 * parameterless constructor leaves all of this unbuilt until Init or LoadFromXml runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml;
using SelsaRen.DiffEngine.UI.Properties;
using DevExpress.XtraEditors;

namespace SelsaRen.DiffEngine.UI.Controls
{
    /// <summary>
    /// ComparisonOptions
    /// </summary>
    public class ComparisonOptions : DiffUserControl
    {
        #region Private Fields

        /// <summary>
        /// Groups
        /// </summary>
        private readonly List<Group> m_groups = new List<Group>();

        /// <summary>
        /// Comparison options file name
        /// </summary>
        private readonly string comparisonOptionsFileName = "ComparisonOptions.xml";

        /// <summary>
        /// Already initialized
        /// </summary>
        private bool m_alreadyInitialized = false;

        /// <summary>
        /// Main scrollable panel
        /// </summary>
        private XtraScrollableControl pnlMain;

        #endregion
        #region Properties

        /// <summary>
        /// The single options object the editors read from and write to; editors receive its
        /// section objects when Init builds them, and Init replaces a null value with a fresh
        /// instance, so assign it before Init if existing settings must be shown.
        /// </summary>
        public SelsaRen.Diff.Engine.Options.Options Options { get; set; }

        /// <summary>
        /// Script header options
        /// </summary>
        internal ScriptHeaderOption ScriptHeaderOption { get; private set; }

        #endregion
        #region Public methods/functions

        /// <summary>
        /// Sets Options before Init so the editors are built against the caller's object; passing
        /// null still works because Init then creates a default Options.
        /// </summary>
        public ComparisonOptions(SelsaRen.Diff.Engine.Options.Options options)
        {
            InitializeComponent();
            Options = options;
            Init(true);
        }

        /// <summary>
        /// Builds only the empty scroll panel: m_groups stays empty and ScriptHeaderOption stays
        /// null until Init, or LoadFromXml which calls it, has run, so CheckOptions must not be
        /// called before then.
        /// </summary>
        public ComparisonOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exposes the protected OnMouseWheel so an owning control can forward wheel events it
        /// receives to this control.
        /// </summary>
        public void DoMouseWheel(MouseEventArgs e)
        {
            OnMouseWheel(e);
        }

        /// <summary>
        /// Checks the options.
        /// </summary>
        public bool CheckOptions()
        {
            // Stops at the first group whose CheckOptions returns false, so the remaining groups
            // are not checked once one fails.
            foreach (Group gr in m_groups)
            {
                if (!gr.CheckOptions())
                    return false;
            }

            // The script header editor is validated separately after the groups; it is assigned
            // only in Init, so this line needs Init to have run.
            if (!ScriptHeaderOption.ValidateOptions())
                return false;

            // Reached only when every registered group and the script header have passed.
            return true;
        }

        /// <summary>
        /// Called after some option is changed
        /// </summary>
        public void CompareOptionsChangedCallback()
        {
            // Saving first means Options already holds the editors' current values by the time
            // listeners are notified. Only editors built with this method as their callback
            // trigger it from here: the ignore options and the renamed-column option, not the
            // output or synchronization ones; LoadFromXml also calls it after a successful load.
            SaveOptions();
            RaiseOptionsChanged();
        }

        /// <summary>
        /// Inits the controls/menus
        /// </summary>
        /// <param name="createAll">If true all controls are added</param>
        public void Init(bool createAll = true)
        {
            // Lets Init run without a preset Options, for example after the parameterless
            // constructor; the editors then bind to the sections of a new instance.
            if (Options == null)
                Options = new SelsaRen.Diff.Engine.Options.Options();

            // Places the panel at the control's origin; InitializeComponent also docks it to fill
            // the control.
            pnlMain.Left = 0;
            pnlMain.Top = 0;
            //
            // Structure Synchronization
            //
            Group grp = new Group(ControlStrings.IncludeOwnersInScript);
            // Each group gets its own header and starting offsets; the pairs differ from group to
            // group and only shift the layout.
            grp.OffsetHeaderAndStartingLocation(new Point(0, 7), new Point(0, 2));
            // Owner settings get a dedicated editor bound to the StructureSynchronizationOwners
            // section.
            grp.Add(new StructSyncOwnersOptions(Options.StructureSynchronizationOwners));
            // The second argument becomes the group's TabIndex; the top-level groups receive 8, 7,
            // 6, 5 and 4 in the order they are built.
            Add(grp, 8);
            //
            // Output script
            //
            grp = new Group(ControlStrings.OutputElements);
            grp.OffsetHeaderAndStartingLocation(new Point(0, 7), new Point(0, 2));
            // Kept in a property as well as added to the group so CheckOptions can call its
            // ValidateOptions directly.
            ScriptHeaderOption = new ScriptHeaderOption(Options.ScriptHeader);
            grp.Add(ScriptHeaderOption);

            // Each BooleanOption gets a label from GetOptionName, a string option name, the
            // Options section it belongs to, a flag, a description and an example; the output
            // options in this group pass no change callback.
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.Comments), "SuppressComments", Options.CommonOutputScript, true, ControlStrings.CommentsDesc, SqlExamples.SuppressComments, true));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.PrintStatements), "SuppressPrintStatements", Options.CommonOutputScript, true, ControlStrings.PrintStatementDesc, SqlExamples.SuppressPrintStatements, true));
            Add(grp, 7);
            //
            // Synchronization options
            //
            grp = new Group(ControlStrings.SynchronizationOptions);
            grp.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
            // The synchronization options use literal English descriptions rather than
            // ControlStrings entries, and none of them passes CompareOptionsChangedCallback.
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.AddWithEncryption), "AddWithEncryption", Options.StructureSynchronization, false, "The WITH ENCRYPTION clause is added to SQL statements in a synchronization script", SqlExamples.AddWithEncryption));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.CheckForObjectExistence), "CheckForExistence", Options.StructureSynchronization, false, "The IF EXISTS statement is added to the synchronization script to verify the object existence before the DROP, CREATE or ALTER statements", SqlExamples.CheckForExistence));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.DisableDDLTriggers), "DisableDdlTriggers", Options.StructureSynchronization, false, "DDL triggers that may cause problems during synchronization are disabled in a destination data source. The option is available only for SQL Server 2005 and up", SqlExamples.DisableDDLTriggers));
            // With createAll false this option is left out, as are the whole renamed-column group
            // and IgnoreInvalidObjects, IgnoreDatabaseProperties and IgnoreNewObjects further
            // down; every other option is built either way.
            if (createAll)
                grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnorePreProcessingScriptFailure), "IgnorePreProcessingScriptFailure", Options.StructureSynchronization, true, "If this option is checked, in case of pre-processing script execution failure, application will ignore this and automatically continue with synchronization script execution", null));
            // Unlike its neighbours this option is bound to the CommonGeneral section rather than
            // StructureSynchronization, although it is shown in this group.
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IncludeTransactionHandling), "IncludeError", Options.CommonGeneral, true, "Error handling statements with Rollback/Commit commands depending on the success or failure of the synchronization are added to the synchronization script ", SqlExamples.IncludeError));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IncludeDependentDatabaseObjects), "IncludeDependentObjects", Options.StructureSynchronization, true, "Dependent database objects will be included in the synchronization script, even if they were unchecked for the synchronization process", SqlExamples.IncludeDependentObjects));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.ScriptUSEForDatabase), "ScriptUseForDatabase", Options.StructureSynchronization, true, "The USE statement is added to a synchronization script", SqlExamples.ScriptUseForDatabase));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.UseDropCreateStatement), "UseDropCreateInsteadOfAlter", Options.StructureSynchronization, false, "The DROP/CREATE statements are used in a synchronization script when a database object (procedure, function, trigger or view) is to be created in a destination data source. The ALTER statement is used otherwise", SqlExamples.UseDropCreateInsteadOfAlter));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.UseDropCreateTablesStatement), "UseDropCreateInsteadOfAlterTables", Options.StructureSynchronization, false, "The DROP/CREATE statements are used in a synchronization script when a table is to be created in a destination data source. The ALTER statement is used otherwise", SqlExamples.UseDropCreateInsteadOfAlterTable));

            Add(grp, 6);
            //
            // Renamed column detection
            //
            if (createAll)
            {
                // Built only when createAll is true, so m_groups ends up holding five groups in
                // that case and four otherwise.
                grp = new Group(ControlStrings.RenamedColumnDetection);
                grp.OffsetHeaderAndStartingLocation(new Point(0, 5), new Point(0, -2));
                // One editor binds two option names, AssociateSimilar and DegreeOfSimilarity, from
                // the StructureRenaming section; the numbers 1, 99 and 80 are passed through to
                // NumericUpDownOption, and changes go through CompareOptionsChangedCallback.
                Option rowOption = new NumericUpDownOption(GetOptionName(ControlStrings.AssociateColumns), "AssociateSimilar", "DegreeOfSimilarity", Options.StructureRenaming, false, ControlStrings.SimilarityThreshold, 1, 99, 80, ControlStrings.AssociateColumnsDesc, CompareOptionsChangedCallback);
                grp.Add(rowOption);
                Add(grp, 5);
            }
            //
            // Comparison Options
            //
            Group grpOptions = new Group("Ignore comparison options");
            // An outer container for the four ignore groups that follow; only this outer group is
            // passed to Add, so m_groups and pnlMain see it as one entry and the inner groups are
            // reached only through it.
            grpOptions.OffsetHeaderAndStartingLocation(new Point(0, -7), new Point(1, -18));
            //
            // Ignored script objects
            //
            grp = new Group(ControlStrings.IgnoredScriptObjects);
            grp.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
            // Nested groups are sized from the panel width minus 10 instead of being docked,
            // because Add, which sets DockStyle.Top, is never called on them.
            grp.Width = pnlMain.Width - 10;
            // Every option in the ignore groups passes CompareOptionsChangedCallback, so toggling
            // any of them saves all groups and raises the change notification.
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreCase), "IgnoreCase", Options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreCaseDesc, SqlExamples.IgnoreCase, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreComments), "IgnoreComments", Options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreCommentsDesc, SqlExamples.IgnoreComments, CompareOptionsChangedCallback));
            if (createAll)
                grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreInvalidObjects), "IgnoreInvalidObjects", Options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreInvalidObjectTooltipDesc, SqlExamples.IgnoreInvalidObjects, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreWhiteSpace), "IgnoreSpace", Options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreWhiteSpaceDesc, SqlExamples.IgnoreWhiteSpace, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreWithEncryption), "IgnoreWithEncryption", Options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreWithEncryptionDesc, SqlExamples.IgnoreWithEncryption, CompareOptionsChangedCallback));

            grpOptions.Add(grp);

            //
            // Ignored general attributes
            //
            grp = new Group(ControlStrings.IgnoredGeneralAttributes);
            grp.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
            grp.Width = pnlMain.Width - 10;
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreAnsiOptions), "IgnoreANSIOptions", Options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreAnsiOptionsDesc, SqlExamples.IgnoreAnsiOptions, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreAuthorization), "IgnoreAuthorization", Options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreAuthorizationDesc, SqlExamples.IgnoreAuthorization, CompareOptionsChangedCallback));
            // Bound to StructureComparisonIgnoredTables although shown among the general
            // attributes; the section passed decides where the value is kept, not the group it
            // appears in.
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreBoundRulesDefaults), "IgnoreBoundDefaultsAndRules", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreBoundRulesDefaultsDesc, SqlExamples.IgnoreBoundRulesDefaults, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreCaseInNamesStruct), "IgnoreCaseInNames", Options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreCaseInNamesStructDesc, SqlExamples.IgnoreCaseInNames, CompareOptionsChangedCallback));
            if (createAll)
                grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreDatabaseProperties), "IgnoreDatabaseProperties", Options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreDatabaseExtendedPropertiesDesc, SqlExamples.IgnoreDatabaseExtendedProperties, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreExtendedProps), "IgnoreExtendedProperties", Options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreExtendedPropsDesc, SqlExamples.IgnoreExtendedProps, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnorePermissions), "IgnorePermissions", Options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnorePermissionsDesc, SqlExamples.IgnorePermissions, CompareOptionsChangedCallback));

            grpOptions.Add(grp);

            //
            // Excluded objects
            //
            grp = new Group(ControlStrings.IgnoredObjects);
            grp.Width = pnlMain.Width - 10;
            grp.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
            // IgnoreNewObjects passes null as its example and exists only when createAll is true.
            if (createAll)
                grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreNewObjects), "IgnoreNewObjects", Options.StructureComparisonIgnoredOthers, false, "Ignore newly added objects from a saved project file during the comparison and synchronization process", null, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreReplicationTriggers), "IgnoreReplicationTriggers", Options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreReplicationTriggersDesc, SqlExamples.IgnoreReplicationTriggers, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreServerAndDatabaseInSynonyms), "IgnoreServerAndDatabaseInSynonyms", Options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreServerAndDatabaseInSynonymsDesc, SqlExamples.IgnoreServerAndDatabaseInSynonyms, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreSystemObjects), "IgnoreSystemObjects", Options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreSystemObjectsDesc, SqlExamples.IgnoreSystemObjects, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreDMLTriggerOrder), "IgnoreDmlTriggersOrder", Options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreDMLTriggerOrderDesc, SqlExamples.IgnoreDMLTriggerOrder, CompareOptionsChangedCallback));

            grpOptions.Add(grp);

            //
            // Ignored tables properties attributes
            //
            grp = new Group(ControlStrings.IgnoredTableAttributes);
            grp.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
            grp.Width = pnlMain.Width - 10;
            // The largest group; every one of its options is bound to
            // StructureComparisonIgnoredTables.
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreAscDescForIndexColumns), "IgnoreIndexSortOrder", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreAscDescForIndexColumnsDesc, SqlExamples.IgnoreAscDescForIndexColumns, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreChecksAndDefaults), "IgnoreChecksAndDefaults", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreChecksAndDefaultsDesc, SqlExamples.IgnoreChecksAndDefaults, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreChangeTracking), "IgnoreChangeTracking", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreChangeTrackingDesc, SqlExamples.IgnoreChangeTracking, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreCollations), "IgnoreCollations", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreCollationsDesc, SqlExamples.IgnoreCollation, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreColumnOrders), "IgnoreColumnOrders", Options.StructureComparisonIgnoredTables, true, ControlStrings.IgnoreColumnOrdersDesc, SqlExamples.IgnoreColumnOrder, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreConstraintNames), "IgnoreConstraintNames", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreConstraintNamesDesc, SqlExamples.IgnoreConstraintNames, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreDataspaces), "IgnoreFileGroups", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreDataspacesDesc, SqlExamples.IgnoreDataspaces, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreDataCompression), "IgnoreDataCompression", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreDataCompressionDesc, SqlExamples.IgnoreDataCompression, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreFillfactor), "IgnoreFillfactor", Options.StructureComparisonIgnoredTables, true, ControlStrings.IgnoreFillfactorDesc, SqlExamples.IgnoreFillFactorAttribute, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreForeignKeysActions), "IgnoreForeignKeysActions", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreForeignKeysActionsDesc, SqlExamples.IgnoreForeignKeyActions, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreForeignKeys), "IgnoreForeignKeys", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreForeignKeysDesc, SqlExamples.IgnoreFKs, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreFullTextIndexes), "IgnoreFullTextIndexes", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreFullTextIndexesDesc, SqlExamples.IgnoreFullTextIndexes, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreIdentity), "IgnoreIdentity", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIdentityDesc, SqlExamples.IgnoreIdentityPropertyOnColumns, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreIdentitySeedAndIncrement), "IgnoreIdentitySeedAndIncrement", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIdentitySeedAndIncrementDesc, SqlExamples.IgnoreIdentitySeed, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreIndexes), "IgnoreIndexes", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIndexesDesc, SqlExamples.IgnoreIndexes, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreIndexesName), "IgnoreIndexesName", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIndexesNameDesc, SqlExamples.IgnoreIndexesName, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreLockEscalation), "IgnoreLockEscalation", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreLockEscalationkDesc, SqlExamples.IgnoreLockEscalationkDesc, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreNextFileGroups), "IgnoreNextFileGroups", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreNextFileGroupsDesc, SqlExamples.IgnoreNextFileGroups, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreNotForReplication), "IgnoreNotForReplication", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreNotForReplicationDesc, SqlExamples.IgnoreNotForReplication, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreIndexLock), "IgnoreIndexLock", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIndexLockDesc, SqlExamples.IgnoreLockPropertiesOfIndexes, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnorePrimaryKeys), "IgnorePrimaryKeys", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnorePrimaryKeysDesc, SqlExamples.IgnorePK, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreSecondaryAttributes), "IgnoreSecondaryAttributes", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreSecondaryAttributesDesc, SqlExamples.IgnoreSecondaryAttributes, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreStatistics), "IgnoreStatistics", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreStatisticsDesc, SqlExamples.IgnoreStat, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreUniques), "IgnoreUniques", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreUniquesDesc, SqlExamples.IgnoreUKs, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreUserDefinedDataTypes), "IgnoreUserDefinedDataTypes", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreUserDefinedDataTypesDesc, SqlExamples.IgnoreUserDefinedDataTypes, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.IgnoreWithNoCheck), "IgnoreWithNoCheck", Options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreWithNoCheckDesc, SqlExamples.IgnoreWithNoCheck, CompareOptionsChangedCallback));
            grp.Add(new BooleanOption(GetOptionName(ControlStrings.AnsiPadding), "IgnoreAnsiPadding", Options.StructureComparisonIgnoredTables, false, ControlStrings.AnsiPaddingDesc, SqlExamples.IgnoreAnsiPadding, CompareOptionsChangedCallback));


            grpOptions.Add(grp);

            // The outer ignore group gets tab index 4 and is the last top-level group added.
            Add(grpOptions, 4);

            // Set only after all groups exist; LoadFromXml checks it so its own path builds the
            // editors at most once, while calling Init directly again adds a second set of groups.
            m_alreadyInitialized = true;
        }

        #endregion
        #region Private methods/functions

        /// <summary>
        /// Gets the boolean option's name from a control text
        /// </summary>
        /// <param name="name">Name to process</param>
        internal static string GetOptionName(string name)
        {
            // Strips every ampersand, the WinForms mnemonic marker, so a label such as "Ignore
            // &case" yields "Ignore case"; a doubled "&&" is removed entirely as well, and a null
            // name throws.
            return name.Replace("&", string.Empty);
        }

        /// <summary>
        /// Adds new group to comparison options
        /// </summary>
        /// <param name="gr">Option/Group</param>
        ///<param name="tabOrder">Tab order</param>
        private void Add(Group gr, int tabOrder)
        {
            // Registration in m_groups is what makes the group part of CheckOptions, SetDefaults,
            // LoadOptions and SaveOptions.
            m_groups.Add(gr);
            gr.Padding = new Padding(0);
            gr.Margin = new Padding(0);
            gr.TabIndex = tabOrder;
            // Top docking stacks the groups vertically inside the scrollable panel, which scrolls
            // when their total height exceeds it.
            gr.Dock = DockStyle.Top;
            pnlMain.Controls.Add(gr);
        }

        /// <summary>
        /// Sets the default values for all options
        /// </summary>
        public void SetDefaults()
        {
            // Each registered group resets its own editors; unlike the missing-file path of
            // LoadFromXml this does not call Options.SetDefaults, and it raises no change
            // notification.
            foreach (Group gr in m_groups)
                gr.SetDefault();
        }

        /// <summary>
        /// Loads the comparison options from xml
        /// </summary>
        /// <param name="path">Path to XML file</param>
        public void LoadFromXml(string path)
        {
            // On first use after the parameterless constructor this builds the full set of editors
            // and fills them from the current Options before any file is read.
            if (!m_alreadyInitialized)
            {
                Init();
                LoadOptions();
            }

            // A null path skips the file entirely and falls through to Options.SetDefaults below.
            if (path != null)
            {
                // The file name is fixed, so path names a directory; for a directory "settings"
                // this reads "settings\ComparisonOptions.xml" on Windows.
                string xmlPath = Path.Combine(path, comparisonOptionsFileName);

                // A missing file resets Options to defaults and returns without reloading the
                // editors or raising the change notification.
                if (!File.Exists(xmlPath))
                {
                    Options.SetDefaults();
                    return;
                }

                XmlDocument document = new XmlDocument();
                // A malformed file makes XmlDocument.Load throw an XmlException, which this method
                // does not catch.
                document.Load(xmlPath);

                XmlElement root = document.DocumentElement;
                // A document without a root element takes the same path as a missing file.
                if (root == null)
                {
                    Options.SetDefaults();
                    return;
                }

                // The whole root element, including its own tag, is handed to Options to parse.
                Options.AsXmlString = root.OuterXml;

                // Pushes the values just parsed into every group's editors; the callback then
                // reads them back into Options and raises the change notification, so listeners
                // run once per successful load.
                LoadOptions();
                CompareOptionsChangedCallback();
                return;
            }

            // Reached only when path is null.
            Options.SetDefaults();
        }

        /// <summary>
        /// Saves the comparison options to XML
        /// </summary>
        /// <param name="path">Path to XML file</param>
        public void SaveToXml(string path)
        {
            // Options is serialized to a string and reparsed, so OptionsToXml must produce
            // well-formed XML or LoadXml throws, even when path is null and nothing is written.
            XmlDocument document = new XmlDocument();
            document.LoadXml(Options.OptionsToXml());

            // Nothing is written and no error is reported when path is null or names a directory
            // that does not exist; an existing ComparisonOptions.xml there is overwritten.
            if (path != null)
                if (Directory.Exists(path))
                    document.Save(Path.Combine(path, comparisonOptionsFileName));
        }

        /// <summary>
        /// Loads the options
        /// </summary>
        public void LoadOptions()
        {
            // Passes true to every group's LoadOptions; only the top-level groups in m_groups are
            // visited directly.
            foreach (Group gr in m_groups)
                gr.LoadOptions(true);
        }

        /// <summary>
        /// Saves the options
        /// </summary>
        public void SaveOptions()
        {
            // Writes editor values into Options group by group; CompareOptionsChangedCallback
            // relies on this finishing before its notification.
            foreach (Group gr in m_groups)
                gr.SaveOptions();
        }
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when called through Dispose rather than a finalizer, and
            // only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always forwarded so the base control releases its own resources and its child
            // controls such as pnlMain.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new XtraScrollableControl();
            this.SuspendLayout();
            //
            // pnlMain
            //
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Margin = new Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(570, 483);
            this.pnlMain.TabIndex = 1;
            this.pnlMain.TabStop = false;
            //
            // ComparisonOptions
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlMain);
            this.Name = "ProjectOptions";
            this.Size = new Size(570, 483);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
