/*
 * Implements SQL refactoring operations that either rewrite a script's text or change database
 * metadata, and always return T-SQL text. Text operations register entries in m_refactors and
 * m_loaders or supply a helper's statement handler. RunRefactoring then drives the parser
 * statement by statement, on the calling thread through a statement callback or on worker threads
 * through ThreadHelper, and collects the output in m_refactoredText. Metadata operations let a
 * helper change a copy of the scripting and process module bodies through RefactorThreadHelper.
 * SynchronizeWithDependencies then diffs the original against the changed state to produce the
 * script and fill Dependencies, Warnings and Summaries. Most public operations start with
 * RefactorPrepare, and every error goes through ProcessError, whose default throws
 * RefactoringException.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Exceptions;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure;
using SelsaRen.Common.Formatting.Refactoring.Refactors.CommonHelpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards;
using SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables;
using SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames;
using SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames.ScriptLoader;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.DefaultValues;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.TypesValidation;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Options;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Location = SelsaRen.Common.Refactoring.Types.Location;
using HighlightLocation = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;
using ParserLocation = SelsaRen.Common.GrammarParser.Location;
using Token = SelsaRen.Common.GrammarParser.Tokens.Token;

namespace SelsaRen.Common.Formatting.Refactoring
{
    using Scripting = SelsaRen.Common.Scripting.Scripting;
    using InternalException = SelsaRen.Common.Formatting.Exceptions.InternalException;

    /// <summary>
    /// Operations rewrite shared fields such as m_warnings, m_summaries, m_dependencies and
    /// m_parser. The read-only views Warnings, Summaries and Dependencies therefore show what the
    /// most recent operation left, on top of anything an operation that skips RefactorPrepare
    /// added.
    /// </summary>
    public sealed class Refactoring : IDisposable
    {
        /// <summary>
        /// Object name maximum length (for tables, columns etc.)
        /// </summary>
        internal const int MAX_NAME_LENGTH = 128;

        /// <summary>
        /// Filled by SynchronizeWithDependencies with the synchronized objects other than the
        /// master objects, in create order. RefactorPrepare clears it, and it is cleared again at
        /// the start of every synchronization.
        /// </summary>
        private readonly List<ISqlObject> m_dependencies = new List<ISqlObject>();
        /// <summary>
        /// Loader entries rebuilt by InitializeScriptObjectsLoaders. They run through
        /// LoadScriptObjects on worker threads, or as part of m_refactors when UseMultiCPU is off.
        /// </summary>
        private readonly RefactorEntryList m_loaders = new RefactorEntryList();
        /// <summary>
        /// Handed to every helper and refactor created here. Its ProgressInfo follows the
        /// ProgressInfo property, and IsUseInternalLogger switches its IsEnabled flag.
        /// </summary>
        private readonly FormattingLogger m_logger = new FormattingLogger();
        /// <summary>
        /// Wraps the scripting given to the constructor. It serves as the original state for
        /// validation and for the source side of the diff; being readonly, it is never replaced
        /// after construction.
        /// </summary>
        private readonly MetadataHelper m_metadataHelper;
        /// <summary>
        /// Entries for the current text operation, each pairing a numeric key with a refactor
        /// instance. ExpandWildcards and QualifyObjectNames clear and refill it, and RunRefactors
        /// asks it for the refactors that match each token.
        /// </summary>
        private readonly RefactorEntryList m_refactors = new RefactorEntryList();
        /// <summary>
        /// Started at the beginning of each RunRefactoring, so the success message can report the
        /// elapsed milliseconds of parsing and refactoring.
        /// </summary>
        private readonly TimerHelper m_timerHelper = new TimerHelper();
        /// <summary>
        /// Collects helper messages, parser errors, background thread errors and diff engine
        /// warnings. RefactorPrepare clears it, and Warnings exposes it read-only.
        /// </summary>
        private readonly List<Warning> m_warnings;

        /// <summary>
        /// Messages from statements that failed on worker threads. Initialize recreates it for
        /// every run, and ProcessRefactorStatementTask appends under a lock because several workers
        /// can fail at once. RunRefactoring turns the messages into High warnings after the workers
        /// finish.
        /// </summary>
        private List<string> m_backgroundErrors;
        /// <summary>
        /// Data manipulation scripts set by AddAssociativeTable and SplitTable.
        /// AddAdditionalScriptsToEnd consumes them and resets the field to null when the structure
        /// catalog asks for the trailing modification script.
        /// </summary>
        private List<Refactors.ChangeTableStructure.ScriptItem> m_endAdditionalScripts;
        /// <summary>
        /// Shared by all refactors of one run. Initialize replaces it so nothing carries over
        /// between runs, and RunRefactoring stores the ThreadHelper in it when workers are used.
        /// </summary>
        private GlobalRefactorContext m_globalRefactorContext = new GlobalRefactorContext();
        /// <summary>
        /// Taken from the source side of the diff in SynchronizeWithDependencies. The start and end
        /// script callbacks format with it, so they depend on that assignment having happened
        /// first.
        /// </summary>
        private IScriptFormatProvider m_formatProvider;
        /// <summary>
        /// Created lazily by InitializeParser and set to null in the finally block of every
        /// RunRefactoring, so each run works with a freshly configured parser.
        /// </summary>
        private Parser m_parser;
        /// <summary>
        /// Non-null only while an encapsulation or FindUnusedParametersAndVariable run is active.
        /// OnParserErrorAction appends to it, so that callback must only be attached while the list
        /// exists.
        /// </summary>
        private List<SyntaxError> m_parserErrors;
        /// <summary>
        /// Optional progress sink. This class null-checks it at every use or passes it on to
        /// helpers, which receive null when none is set.
        /// </summary>
        private IProgressInfo m_progressInfo;
        /// <summary>
        /// Output buffer of a text run. RunRefactoring recreates it, and statements are appended in
        /// order either by StatementActionRefactorHandler or by ProcessStatementResults.
        /// </summary>
        private StringBuilder m_refactoredText;
        /// <summary>
        /// Recreated for every run. Loaders fill it, and CreateCombinedHelper asks it for the USE
        /// database, the variables and the script metadata visible at a location.
        /// </summary>
        private ScriptObjectsHandler m_scriptObjectsHandler;
        /// <summary>
        /// Set only by SplitTable and consumed by AddAdditionalScriptsToStart. That method gives
        /// these scripts' summaries negative TopOrder values, which places them first in Summaries.
        /// </summary>
        private List<Refactors.ChangeTableStructure.ScriptItem> m_startAdditionalScripts;
        /// <summary>
        /// Always non-null. RefactorPrepare clears it, and SynchronizeWithDependencies rebuilds it
        /// from the diff engine's summaries plus the summaries of additional scripts.
        /// </summary>
        private List<Summary> m_summaries;

        /// <summary>
        /// Handles the errors while refactoring
        /// </summary>
        public ProcessRefactoringError ProcessError { get; set; } =
            ProcessErrorDefault;

        /// <summary>
        /// Creates an instance of the Refactoring
        /// </summary>
        /// <param name="scripting">If NULL, some functionality will not be available</param>
        [CLSCompliant(false)]
        public Refactoring(IScripting scripting)
        {
            // An IScripting that is not the concrete Scripting class becomes null here, the same
            // as passing null, and MetadataHelper is built around that null.
            m_metadataHelper = new MetadataHelper(scripting as Scripting);
            m_warnings = new List<Warning>();
            OutputOptions = RefactorOutputOptions.All;
            m_summaries = new List<Summary>();
        }

        /// <summary>
        /// Dependencies from refactorings. Clears on each refactoring
        /// </summary>
        [CLSCompliant(false)]
        public ReadOnlyCollection<ISqlObject> Dependencies => m_dependencies.AsReadOnly();

        /// <summary>
        /// Loads the SqlObject from metadata
        /// </summary>
        [CLSCompliant(false)]
        public GetScripterHandler GetScripterHandler { get; set; }

        /// <summary>
        /// Indicates using of internal logger
        /// </summary>
        public bool IsUseInternalLogger
        {
            // When enabled, background errors and run timings are traced through the logger; when
            // disabled, RunRefactoring shows its success message through ProgressInfo instead.
            get => m_logger.IsEnabled;
            set => m_logger.IsEnabled = value;
        }

        /// <summary>
        /// Output options. Use to flag the fields that should be outputted in refactoring result
        /// </summary>
        public RefactorOutputOptions OutputOptions { get; set; }

        /// <summary>
        /// Implements a progress info
        /// </summary>
        [CLSCompliant(false)]
        public IProgressInfo ProgressInfo
        {
            get => m_progressInfo;

            set
            {
                // The logger receives the same instance, so messages it writes and progress from
                // the parser reach one sink.
                m_progressInfo = value;
                m_logger.ProgressInfo = m_progressInfo;
            }
        }

        /// <summary>
        /// Summaries from refactorings. Clears on each refactoring
        /// </summary>
        public ReadOnlyCollection<Summary> Summaries => m_summaries.AsReadOnly();

        /// <summary>
        /// Indicates usage of more than one CPU. If false then [Parser in the Main thread]
        /// </summary>
        public bool UseMultiCPU { get; set; }

        /// <summary>
        /// Warnings from refactorings. Clears on each refactoring
        /// </summary>
        public ReadOnlyCollection<Warning> Warnings => m_warnings.AsReadOnly();

        /// <summary>
        /// Cleanup any resources being used.
        /// </summary>
        /// <remarks>Must call Dispose when you done using the object, for function correctly</remarks>
        public void Dispose()
        {
            // The parser is the only disposable resource held. RunRefactoring already sets
            // m_parser to null after each run, so this branch matters when InitializeParser ran
            // without a following run.
            if (m_parser != null)
            {
                m_parser.Dispose();
                m_parser = null;
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Add an associative table from specified foreign key
        /// </summary>
        /// <param name="foreignKey">Specified foreign key to add associative table</param>
        /// <param name="tableName">Name of the associative table</param>
        /// <returns>Synchronized scripts from original to changed state.
        /// This function don't synchronize original scripter state with changed state</returns>
        [CLSCompliant(false)]
        public string AddAssociativeTable(SqlForeignKey foreignKey, string tableName)
        {
            // Only the foreign key is checked here. tableName reaches CreateHelper unvalidated,
            // and a null helper ends the operation with null after RefactorPrepare has already
            // cleared the previous results.
            if (foreignKey == null)
            {
                throw new ArgumentNullException("foreignKey");
            }

            RefactorPrepare();

            var helper = CreateAssociativeTableHelper.CreateHelper(foreignKey, tableName,
                            m_metadataHelper, m_progressInfo, m_logger,
                            ProcessError, OutputOptions);
            if (helper == null)
            {
                return null;
            }

            // AddAssociativeTable and RefactorObjects change the helper's copy of the metadata
            // before any module object is queued, so the change precedes the threaded processing.
            helper.AddAssociativeTable();
            helper.RefactorObjects();

            // Every commented object of the changed scripting is queued. ProcessObject then runs
            // on each, with UseMultiCPU passed to RefactorThreadHelper as its threading flag.
            List<SqlCommentedObject> commentedObjects = new List<SqlCommentedObject>();

            foreach (SqlObject obj in helper.MetadataHelper.Scripting.Objects)
            {
                SqlCommentedObject commentObj = obj as SqlCommentedObject;
                if (commentObj != null)
                {
                    commentedObjects.Add(commentObj);
                }
            }

            RefactorThreadHelper threadHelper =
                new RefactorThreadHelper(helper, commentedObjects,
                helper.ProcessObject,
                UseMultiCPU);
            threadHelper.Start();
            // Waiting before RefactorMessages is read ensures messages from every processed object
            // are included in Warnings.
            threadHelper.WaitFinishRefactors();

            m_warnings.AddRange(helper.RefactorMessages);

            StringBuilder result = new StringBuilder();

            // Stored for AddAdditionalScriptsToEnd, which the structure catalog calls through its
            // AddModificationScript delegate during the synchronization below.
            m_endAdditionalScripts = helper.DataManipulationItems;

            // Both tables are master objects, so catalog entries whose source object is one of
            // them are selected for comparison and for synchronization.
            string script = GenerateChangeTableFinalScript
                            (new ISqlObject[] { foreignKey.RefTable, foreignKey.FKTable }, helper);
            result.Append(script);

            // The header prepended here holds both the diff summaries and the warnings.
            return RefactorPostProcess(result.ToString());
        }

        /// <summary>
        /// Add surrogate key to  specified table 
        /// </summary>
        /// <param name="table">Specified table</param>
        /// <param name="naturalColumns">The list of specified columns</param>
        /// <param name="keyColumnName">The name of new surrogate key</param>
        /// <returns>The refactored script for to change table structure.
        /// This function don't synchronize original scripter state with changed state</returns>
        [CLSCompliant(false)]
        public string AddSurrogateKey(
            SqlTable table,
            IEnumerable<SqlColumn> naturalColumns,
            string keyColumnName)
        {
            // The enumerable is read once into a list, which validation and the helper then share.
            List<SqlColumn> naturalColumnsList = new List<SqlColumn>(naturalColumns);

            RefactorPrepare();
            // Validation runs after RefactorPrepare, so results of the previous operation are
            // cleared even when the checks fail.
            if (!IsAddSurrogateKeyValid(table, naturalColumnsList, keyColumnName))
            {
                return null;
            }

            var helper = AddSurrogateKeyHelper.CreateHelper(table, naturalColumnsList,
                keyColumnName, m_metadataHelper, m_progressInfo, m_logger, ProcessError, OutputOptions);
            if (helper == null)
            {
                return null;
            }

            // The column name is checked through the helper here, while CheckConditionsForAddSk
            // uses ChangeTableStructureHelper with m_metadataHelper instead.
            if (!helper.IsNewColumnName(table, keyColumnName))
            {
                InternalProcessError(Resource.ADDSURROGATEEXISTCOLUMN, keyColumnName);
                return null;
            }

            // When isReferenced is true, the table is refactored and every commented object is
            // processed on RefactorThreadHelper. Otherwise only ProcessMainTableSubObjectsColumns
            // runs. The flag is also passed to AddSurrogateIdColumn.
            bool isReferenced = AddSurrogateKeyHelper.AreNaturalColumnsReferenced(
                table, naturalColumnsList, m_metadataHelper);

            helper.AddSurrogateIdColumn(isReferenced);

            string script;
            if (isReferenced)
            {
                helper.RefactorTable();

                List<SqlCommentedObject> commentedObjects = new List<SqlCommentedObject>();

                foreach (SqlObject obj in helper.MetadataHelper.Scripting.Objects)
                {
                    SqlCommentedObject commentObj = obj as SqlCommentedObject;
                    if (commentObj != null)
                    {
                        commentedObjects.Add(commentObj);
                    }
                }

                RefactorThreadHelper threadHelper =
                    new RefactorThreadHelper(helper, commentedObjects,
                    helper.ProcessObject,
                    UseMultiCPU);
                threadHelper.Start();
                threadHelper.WaitFinishRefactors();
            }
            else
            {
                helper.ProcessMainTableSubObjectsColumns();
            }

            // The changed table is the only master object, and helper messages are added to
            // Warnings after the script exists.
            script = GenerateChangeTableFinalScript(table, helper);
            m_warnings.AddRange(helper.RefactorMessages);
            return RefactorPostProcess(script);
        }

        /// <summary>
        /// Changes parameters of function, stored procedure or extended stored procedure.
        /// This function don't synchronize original scripter state with changed state
        /// </summary>
        /// <param name="obj">Object for which to change signature</param>
        /// <param name="parameters">Collection of parameters to make after changing signature</param>
        /// <returns>Synchronized scripts from original to changed state.
        /// This function don't synchronize original scripter state with changed state</returns>
        [CLSCompliant(false)]
        public string ChangeSignature(SqlObject obj, IList<Parameter> parameters)
        {
            // RefactorPrepare runs before the null check. The is tests yield false for a null obj,
            // so the null case still reaches its own error below.
            RefactorPrepare();

            bool isFunction = obj is SqlFunction;
            bool isProcedure = obj is SqlProcedure;

            if (obj == null)
            {
                InternalProcessError(Resource.ERROR_CHANGE_SIGNATURE_NULL_OBJECT);

                return null;
            }

            if (!isFunction && !isProcedure)
            {
                InternalProcessError(Resource.ERROR_CHANGE_SIGNATURE_WRONG_OBJECT_TYPE,
                    obj.Name);

                return null;
            }

            if (parameters == null)
            {
                InternalProcessError(Resource.ERROR_CHANGE_SIGNATURE_NULL_PARAMETERES);

                return null;
            }

            // Both maps use the case-insensitive comparer, so @A and @a count as one name. Only
            // the keys are used; each value repeats its key.
            Dictionary<string, string> names = new Dictionary<string, string>(
                StringHelper.CaseInsensitiveStringComparer);
            Dictionary<string, string> oldNames = new Dictionary<string, string>(
                StringHelper.CaseInsensitiveStringComparer);

            // Parameters are validated in list order, and the first failure reports through
            // InternalProcessError and returns null. With the default ProcessError that report
            // throws RefactoringException, so the returns run only when a non-throwing handler is
            // installed.
            foreach (Parameter parameter in parameters)
            {
                char? invalidChar;

                bool isAdded = parameter is AddedParameter;
                bool isTypeChanged = false;

                if (parameter.Name == null)
                {
                    InternalProcessError(Resource.ERROR_NULL_PARAMETER_NAME);

                    return null;
                }

                // The offending character is shown when IsValidVariable reports one; otherwise '%'
                // is placed in the message.
                if (!StringHelper.IsValidVariable(parameter.Name, out invalidChar))
                {
                    InternalProcessError(Resource.RENAMEPARAMETERBADNAME,
                        parameter.Name, invalidChar.HasValue ? invalidChar.Value : '%');

                    return null;
                }

                // A name of exactly MAX_NAME_LENGTH characters passes, and 129 characters fail.
                if (parameter.Name.Length > MAX_NAME_LENGTH)
                {
                    InternalProcessError(Resource.PARAMETER_NAME_IS_TOO_LONG,
                        parameter.Name);

                    return null;
                }

                // Added parameters, and parameters whose type changed, must have a type text that
                // SqlDataType can parse and that exists in the metadata.
                if (isAdded || parameter.IsTypeChanged)
                {
                    isTypeChanged = true;

                    if (string.IsNullOrEmpty(parameter.ParameterType))
                    {
                        InternalProcessError(Resource.ERROR_EMPTY_PARAMETER_TYPE,
                            parameter.Name);

                        return null;
                    }

                    SqlDataType dataType;
                    try
                    {
                        // A parse failure surfaces as InvalidArgumentException and becomes a user
                        // error naming both the parameter and its type text.
                        dataType = SqlDataType.GetSqlDataType(parameter.ParameterType);
                    }
                    catch (InvalidArgumentException)
                    {
                        InternalProcessError(Resource.ERROR_CANT_PARSE_TYPE_DEFINITION,
                            parameter.Name, parameter.ParameterType);

                        return null;
                    }

                    // A null result from GetSqlDataType skips the existence check and the
                    // default-value quoting, without reporting an error.
                    if (dataType != null)
                    {
                        ISql2005SchemaScopedObject boundScopedObj = obj as ISql2005SchemaScopedObject;

                        if (boundScopedObj != null)
                        {
                            // The module's schema becomes the data type's default schema before
                            // the existence check.
                            dataType.DefaultSchemaName = boundScopedObj.SchemaName;
                        }

                        if (!TypesValidationHelper.IsDataTypeExist(dataType, m_metadataHelper, parameter))
                        {
                            InternalProcessError(
                                Resource.ERROR_TYPE_DOESNT_EXIST,
                                parameter.ParameterType);

                            return null;
                        }

                        // The default value is re-quoted for the new type whenever the helper
                        // returns non-null text. This edits the caller's Parameter object in
                        // place.
                        if (!string.IsNullOrEmpty(parameter.DefaultValue))
                        {
                            string quotedValue = TypesValidationHelper.QuoteExpressionIfNeed(
                                dataType, parameter.DefaultValue, m_metadataHelper);

                            if (quotedValue != null)
                            {
                                parameter.DefaultValue = quotedValue;
                            }
                        }
                    }
                }

                // Every added parameter needs a default value, as does any parameter whose default
                // changed; an empty string counts as missing.
                if (isAdded || parameter.IsDefaultValueChanged)
                {
                    if (string.IsNullOrEmpty(parameter.DefaultValue))
                    {
                        InternalProcessError(Resource.ERROR_NOT_SET_DEFAULT_VALUE,
                            parameter.Name);

                        return null;
                    }
                }

                // Parameters without a type change go through DetectParameterType, which acts only
                // while DataType is still Other and a type text exists.
                if (!isTypeChanged)
                {
                    DetectParameterType(obj, parameter);
                }

                // OUTPUT is an error for functions. For procedures it is kept on cursor and table
                // parameters, dropped with a High warning on table-type parameters, and dropped
                // with a warning on other types unless obj is a CLR procedure.
                if (parameter.IsOutput)
                {
                    if (isFunction)
                    {
                        InternalProcessError(Resource.ERROR_CANNOT_USE_OUTPUT_PARAMETERS_IN_FUNCTIONS,
                            parameter.Name);

                        return null;
                    }

                    bool isClrProcedure = obj is Sql2005CLRProcedure;

                    switch (parameter.DataType)
                    {
                        case Parameter.ParameterDataType.CursorType:
                            break;

                        case Parameter.ParameterDataType.Table:
                            break;

                        case Parameter.ParameterDataType.TableType:
                            m_warnings.Add(new Warning(string.Format(
                                CultureInfo.InvariantCulture,
                                Resource.WARNING_OUTPUT_IGNORED_FOR_TABLE_VALUED_PARAMETER,
                                parameter.Name), Warning.MessageSeverity.High));

                            // The flag is cleared on the caller's Parameter object, so the
                            // generated signature omits OUTPUT for it.
                            parameter.IsOutput = false;

                            break;

                        default:
                            if (!isClrProcedure)
                            {
                                m_warnings.Add(new Warning(string.Format(
                                    CultureInfo.InvariantCulture,
                                    Resource.WARNING_OUTPUT_IGNORED_FOR_PARAMETER,
                                    parameter.Name), Warning.MessageSeverity.High));

                                parameter.IsOutput = false;
                            }

                            break;
                    }
                }

                // Duplicates are caught only after the OUTPUT handling, so warnings for this and
                // earlier parameters may already be recorded when this check fails.
                if (names.ContainsKey(parameter.Name))
                {
                    InternalProcessError(Resource.ERROR_PARAMETER_ALREADY_EXISTS,
                        parameter.Name);

                    return null;
                }

                // A parameter mapped to an existing one may name each original only once, and the
                // original's Parent must be obj by reference.
                if (parameter.OriginalParameter != null)
                {
                    if (oldNames.ContainsKey(parameter.OriginalName))
                    {
                        InternalProcessError(Resource.ERROR_DUPLICATE_ORIGINAL_PARAMETER,
                            parameter.OriginalName);

                        return null;
                    }

                    if (parameter.OriginalParameter.Parent != obj)
                    {
                        InternalProcessError(Resource.ERROR_DUPLICATE_ORIGINAL_PARAERROR_OTHER_OBJECT_PARAMETER,
                            parameter.Name);

                        return null;
                    }

                    oldNames.Add(parameter.OriginalName, parameter.OriginalName);
                }

                names.Add(parameter.Name, parameter.Name);
            }

            // Original parameters come from whichever of the two interfaces obj implements. If
            // neither applies, originalParameters stays null and the no-change test below is
            // skipped.
            List<SqlParameter> originalParameters = null;

            ColumnsCollection originalParams = null;

            ISqlCommentedObject commentObj = obj as ISqlCommentedObject;
            if (commentObj != null)
            {
                originalParams = commentObj.Parameters;
            }
            else
            {
                ISql2005ModuleObject moduleObj = obj as ISql2005ModuleObject;

                if (moduleObj != null)
                {
                    originalParams = moduleObj.Parameters;
                }
            }

            if (originalParams != null)
            {
                originalParameters = new List<SqlParameter>();

                foreach (SqlParameter originalParam in originalParams)
                {
                    originalParameters.Add(originalParam);
                }
            }

            // With equal counts, each position compares name, type text and default by ordinal
            // string equality; reaching the last index without a mismatch is an error. Example:
            // originals (@a int, @b int = 1) against an identical list reach i = 1 and report
            // NOCHANGESINPARAMETERS, while the order (@b, @a) breaks at i = 0. Two empty lists
            // report nothing because the loop body never runs.
            if (originalParameters != null &&
                originalParameters.Count == parameters.Count)
            {
                for (int i = 0; i < originalParameters.Count; i++)
                {
                    if (originalParameters[i].Name != parameters[i].Name
                        || originalParameters[i].TypeDefinition != parameters[i].ParameterType
                        || originalParameters[i].DefaultValue != parameters[i].DefaultValue)
                    {
                        break;
                    }

                    if (i == originalParameters.Count - 1)
                    {
                        InternalProcessError(Resource.NOCHANGESINPARAMETERS);

                        return null;
                    }
                }
            }

            Refactors.RefactorParameter.Signature signature =
                new Refactors.RefactorParameter.Signature(parameters, originalParameters);

            using (RefactorParameterHelper helper = new RefactorParameterHelper(obj, signature,
                m_metadataHelper, m_progressInfo, m_logger, OutputOptions))
            {
                // Without a Parent the operation stops here, and the using block still disposes
                // the helper.
                if (helper.Parent == null)
                {
                    InternalProcessError(Resource.RENAMEPARAMETERNOTPARENT);

                    return null;
                }

                helper.FillObjectNameList(ObjectName.GetObjectName(obj));

                // The parent module is left out of the threaded list because
                // ChangeSignatureForParent handles it separately on the calling thread.
                List<SqlCommentedObject> commentedObjects = new List<SqlCommentedObject>();

                foreach (SqlObject sqlObj in helper.MetadataHelper.Scripting.Objects)
                {
                    SqlCommentedObject sqlCommentObj = sqlObj as SqlCommentedObject;
                    if (sqlCommentObj != null && helper.Parent != sqlCommentObj)
                    {
                        commentedObjects.Add(sqlCommentObj);
                    }
                }

                RefactorThreadHelper threadHelper =
                    new RefactorThreadHelper(helper, commentedObjects,
                    helper.ChangeSignature,
                    UseMultiCPU);
                threadHelper.Start();
                // Runs on the calling thread while the workers process the other modules. Table
                // expressions are handled next, still before the wait.
                helper.ChangeSignatureForParent(helper.Parent);

                foreach (SqlTable table in helper.MetadataHelper.Scripting.Tables)
                {
                    helper.ProcessInExpressions(table);
                }

                // Scripting-level and extended-property updates run only once every queued module
                // is done.
                threadHelper.WaitFinishRefactors();

                helper.ChangeSignatureForScripting();
                helper.ChangeSignatureInExtendedProperties();
                m_warnings.AddRange(helper.RefactorMessages);
                // obj is the single master object of the diff.
                return RefactorPostProcess(GenerateRenameFinalScript(obj, helper));
            }
        }

        /// <summary>
        /// Checks conditions for add surrogate key
        /// </summary>
        /// <param name="table">Specified table</param>
        /// <param name="naturalColumns">The list of specified columns</param>
        /// <param name="keyColumnName">The name of new surrogate key</param>
        /// <returns>True if conditions is right </returns>
        [CLSCompliant(false)]
        public bool CheckConditionsForAddSk(
            SqlTable table,
            IEnumerable<SqlColumn> naturalColumns,
            string keyColumnName)
        {
            // Validates without RefactorPrepare, so Warnings and Summaries of the previous
            // operation remain, and errors still go through ProcessError.
            List<SqlColumn> naturalColumnsList = new List<SqlColumn>(naturalColumns);

            if (!IsAddSurrogateKeyValid(table, naturalColumnsList, keyColumnName))
            {
                return false;
            }

            if (!ChangeTableStructureHelper.IsNewColumnName(
                table, keyColumnName, m_metadataHelper))
            {
                InternalProcessError(Resource.ADDSURROGATEEXISTCOLUMN,
                    keyColumnName);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks table split conditions
        /// </summary>
        /// <param name="primaryTable">Table to split</param>
        /// <param name="secondaryTable">New table to split</param>
        /// <returns>False if the split parameters not valid</returns>
        [CLSCompliant(false)]
        public bool CheckConditionsForSplitTable(
            SqlTable primaryTable,
            SecondaryTable secondaryTable)
        {
            // The helper is created over an empty Scripting and then pointed at m_metadataHelper.
            // The shared checks below therefore read the live metadata through the helper.
            SplitTableHelper helper = SplitTableHelper.CreateSplitTableHelper(primaryTable,
                secondaryTable, new MetadataHelper(new Scripting()),
                m_progressInfo, m_logger, ProcessError, OutputOptions);
            helper.MetadataHelper = m_metadataHelper;

            // No RefactorPrepare runs on this path, so warnings added by the checks accumulate on
            // top of earlier ones.
            return CheckConditionsForSplitTable(helper, primaryTable, secondaryTable);
        }

        /// <summary>
        /// Encapsulate selected t-sql scalar code via the specified parameters 
        /// to the function in the local database
        /// </summary>
        /// <param name="encapsulateRefactoringParameters">The specified parameters to create function</param>
        /// <returns>The string of the script for create function or empty string if a error occur</returns>
        public string EncapsulateInlineScalarFunction(
            EncapsulateRefactoringParameters encapsulateRefactoringParameters)
        {
            if (encapsulateRefactoringParameters == null)
            {
                throw new ArgumentNullException("encapsulateRefactoringParameters");
            }

            RefactorPrepare();

            // A selection whose begin equals its end counts as nothing selected. The error path
            // returns an empty string rather than null.
            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(
                encapsulateRefactoringParameters.EndSelection) == 0)
            {
                InternalProcessError(Resource.WARNINGNOTSELECTSCRIPT);

                return string.Empty;
            }

            // Schema and Name must be non-null, since their Length is read directly.
            if (encapsulateRefactoringParameters.Schema.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG,
                    encapsulateRefactoringParameters.Schema);

                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Name.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG,
                    encapsulateRefactoringParameters.Name);

                return string.Empty;
            }

            ObjectName refactoredName = new ObjectName
            {
                Name = encapsulateRefactoringParameters.Name,
                SchemaName = encapsulateRefactoringParameters.Schema
            };
            refactoredName.SetNeedQuote();

            // A backwards selection is normalized by swapping the ends on the parameters object,
            // so the caller sees the swapped locations afterwards.
            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(
                    encapsulateRefactoringParameters.EndSelection) > 0)
            {
                Location location = encapsulateRefactoringParameters.BeginSelection;
                encapsulateRefactoringParameters.BeginSelection = encapsulateRefactoringParameters.EndSelection;
                encapsulateRefactoringParameters.EndSelection = location;
            }

            StringBuilder result = new StringBuilder();

            // InitializeParser must run before ErrorAction is set. RunRefactoring calls
            // InitializeParser again, which returns early on the existing parser and therefore
            // keeps this callback.
            InitializeParser();
            m_parser.ErrorAction = OnParserErrorAction;

            EncapsulateRefactoringHelper helper = new EncapsulateRefactoringHelper(
                encapsulateRefactoringParameters.BeginSelection,
                encapsulateRefactoringParameters.EndSelection,
                m_metadataHelper,
                m_parser,
                encapsulateRefactoringParameters.Source,
                AddWarning, ProcessError);

            // OnParserErrorAction appends here during the run, so the list has to exist first.
            m_parserErrors = new List<SyntaxError>();
            RunRefactoring(encapsulateRefactoringParameters.Source, false, null, helper.StatementActionEncapsulateRefactorHandler);
            // ParserWarning entries that RunRefactoring added from the parser's own error list are
            // removed. They are replaced with High warnings built from the syntax errors collected
            // through the callback.
            m_warnings.RemoveAll(IsParserWarning);

            foreach (SyntaxError syntaxError in m_parserErrors)
            {
                m_warnings.Add(new ParserWarning(syntaxError, syntaxError.ToString(),
                    Warning.MessageSeverity.High));
            }

            m_parserErrors = null;

            // The scalar-function path passes true here, and EncapsulateStoredProcedure passes
            // false.
            helper.GetEncapsulateInfo(m_logger, true);

            // Negative bounds end the operation with only the warnings header and no script.
            if (helper.BeginReplaceText < 0 || helper.EndReplaceText < 0)
            {
                return RefactorPostProcess(string.Empty, true);
            }

            StringBuilder declareVariables = new StringBuilder();
            StringBuilder parameters = new StringBuilder();

            // isUsageMore100 is true as soon as there are two or more usages. It puts each
            // parameter on its own line and adds a line break before the closing parenthesis.
            bool isUsageMore100 = helper.VariableUsages.Count > 1;

            // Each used variable becomes a parameter: its declared type when the declaration is
            // found, otherwise SQL_VARIANT. A separator ", " follows every entry and is trimmed
            // after the loop.
            foreach (UsageVariable item in helper.VariableUsages)
            {
                if (isUsageMore100)
                {
                    parameters.AppendLine();
                }

                parameters.Append(item.Name);
                var variable = helper.DeclareVariables.FindItem(item) as DeclareVariable;

                if (variable != null)
                {
                    // A table variable needs a table-type parameter. Before SQL2008 this throws
                    // DataException directly, bypassing ProcessError.
                    if (variable.IsTableVariable &&
                        m_metadataHelper.ServerVersion < ServerVersion.SQL2008)
                    {
                        throw new DataException(string.Format(
                            CultureInfo.InvariantCulture,
                            "Not valid use table type for {0} server",
                            m_metadataHelper.ServerVersion));
                    }
                    else
                    {
                        parameters.Append(variable.Type);

                        // The table type's script is emitted ahead of the function in its own GO
                        // batch, and the parameter is marked READONLY.
                        if (variable.IsTableVariable && !string.IsNullOrEmpty(variable.TableTypeScript))
                        {
                            declareVariables.AppendLine(variable.TableTypeScript);
                            declareVariables.AppendLine("GO");
                            declareVariables.AppendLine();
                            parameters.AppendFormat(CultureInfo.InvariantCulture, " READONLY");
                        }
                    }
                }
                else
                {
                    parameters.Append(" SQL_VARIANT");
                }

                parameters.Append(", ");
            }

            // Removes the final ", ". With no usages the builder is empty and nothing is removed.
            if (parameters.Length > 0)
            {
                parameters.Remove(parameters.Length - 2, 2);
            }

            result.Append(declareVariables);

            // Example, with @a declared and @b undeclared: the header is CREATE FUNCTION name, a
            // line break, "(", then "\r\n@a<type>, \r\n@b SQL_VARIANT", another line break and
            // ")". RETURNS SQL_VARIANT, AS and BEGIN follow on their own lines. With one usage the
            // header is CREATE FUNCTION name(@a<type>). The return type is SQL_VARIANT in every
            // case.
            result.AppendFormat(CultureInfo.InvariantCulture,
                "CREATE FUNCTION {0}{2}({1}{2})\r\n" +
                "RETURNS {3}\r\n" +
                "AS\r\n" +
                "BEGIN\r\n",
                refactoredName.GetText(),
                parameters,
                isUsageMore100 ? "\r\n" : string.Empty,
                "SQL_VARIANT");

            // The extracted text becomes the body on its own line; an empty extraction adds
            // nothing.
            string replacedText = helper.ExtractReplacedText(encapsulateRefactoringParameters.Source, false);

            result.AppendFormat(!string.IsNullOrEmpty(replacedText) ? "{0}\r\n" : string.Empty, replacedText);

            // When no return expression is extracted, the function returns 0.
            string returnText = helper.ExtractReturnStatement(
                encapsulateRefactoringParameters.Source);

            result.AppendFormat("RETURN {0};\r\n" +
                "END\r\nGO",
                string.IsNullOrEmpty(returnText) ? "0" : returnText);

            // With ModifySource, the selection in Source is replaced by a call whose arguments are
            // the variable names only, without types.
            if (encapsulateRefactoringParameters.ModifySource)
            {
                StringBuilder builder = new StringBuilder(encapsulateRefactoringParameters.Source);
                builder.Remove(helper.BeginReplaceText, helper.EndReplaceText - helper.BeginReplaceText);
                string executeScript = string.Empty;

                parameters = new StringBuilder();

                foreach (UsageVariable item in helper.VariableUsages)
                {
                    parameters.Append(item.Name);
                    parameters.Append(", ");
                }

                if (parameters.Length > 0)
                {
                    parameters.Remove(parameters.Length - 2, 2);
                }

                // ReplaceType picks the call form: a bare call for ExecuteFunction or expression
                // encapsulation, SELECT of the call for ExecuteStatement, and SET of the target
                // variable for SetVariableValue. Any other value leaves executeScript empty, so
                // the selection is only removed.
                if (helper.ReplaceType == EncapsulateRefactoringHelper.ReplaceTypes.ExecuteFunction
                    || helper.IsExpressionScalarEncapsulation)
                {
                    executeScript = string.Format(CultureInfo.InvariantCulture,
                        "{0}({1})",
                        refactoredName.GetText(),
                        parameters);
                }
                else if (helper.ReplaceType == EncapsulateRefactoringHelper.ReplaceTypes.ExecuteStatement)
                {
                    executeScript = string.Format(CultureInfo.InvariantCulture,
                        "SELECT {0}({1})",
                        refactoredName.GetText(),
                        parameters);
                }
                else if (helper.ReplaceType == EncapsulateRefactoringHelper.ReplaceTypes.SetVariableValue)
                {
                    executeScript = string.Format(CultureInfo.InvariantCulture,
                        "SET {0} = {1}({2})",
                        helper.SetVariable.Name,
                        refactoredName.GetText(),
                        parameters);
                }

                if (helper.NeedSpaceBeforeReplaceText)
                {
                    executeScript = string.Format(CultureInfo.InvariantCulture, " {0}", executeScript);
                }

                // The insertion offset is still valid because Remove only took out text starting
                // at that same offset.
                builder.Insert(helper.BeginReplaceText, executeScript);
                encapsulateRefactoringParameters.Source = builder.ToString();
            }

            // Only warnings go into the header; this path adds no summaries.
            return RefactorPostProcess(result.ToString(), true);
        }

        /// <summary>
        /// Encapsulate selected t-sql script to the local function
        /// </summary>
        /// <param name="encapsulateRefactoringParameters">The specified parameters to create function</param>
        /// <returns>The string of the script for create function or empty string if a error occur</returns>
        public string EncapsulateInlineTableFunction(
            EncapsulateRefactoringParameters encapsulateRefactoringParameters)
        {
            if (encapsulateRefactoringParameters == null)
            {
                throw new ArgumentNullException("encapsulateRefactoringParameters");
            }

            RefactorPrepare();

            // Here the name limits are checked before the empty-selection test, the reverse order
            // of the scalar variant. Either way, the first failing check is the one reported.
            if (encapsulateRefactoringParameters.Schema.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG,
                    encapsulateRefactoringParameters.Schema);

                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Name.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG,
                    encapsulateRefactoringParameters.Name);

                return string.Empty;
            }

            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(
                encapsulateRefactoringParameters.EndSelection) == 0)
            {
                InternalProcessError(Resource.WARNINGNOTSELECTSCRIPT);

                return string.Empty;
            }

            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(
                    encapsulateRefactoringParameters.EndSelection) > 0)
            {
                Location location = encapsulateRefactoringParameters.BeginSelection;
                encapsulateRefactoringParameters.BeginSelection = encapsulateRefactoringParameters.EndSelection;
                encapsulateRefactoringParameters.EndSelection = location;
            }

            ObjectName refactoredName = new ObjectName
            {
                Name = encapsulateRefactoringParameters.Name,
                SchemaName = encapsulateRefactoringParameters.Schema
            };
            refactoredName.SetNeedQuote();

            StringBuilder result = new StringBuilder();

            InitializeParser();
            m_parser.ErrorAction = OnParserErrorAction;

            EncapsulateRefactoringHelper helper = new EncapsulateRefactoringHelper(
                encapsulateRefactoringParameters.BeginSelection,
                encapsulateRefactoringParameters.EndSelection,
                m_metadataHelper,
                m_parser,
                encapsulateRefactoringParameters.Source,
                AddWarning, ProcessError);

            m_parserErrors = new List<SyntaxError>();
            RunRefactoring(encapsulateRefactoringParameters.Source, false, null,
                   helper.StatementActionEncapsulateRefactorHandler);
            m_warnings.RemoveAll(IsParserWarning);

            foreach (SyntaxError syntaxError in m_parserErrors)
            {
                m_warnings.Add(new ParserWarning(syntaxError, syntaxError.ToString(),
                    Warning.MessageSeverity.High));
            }

            m_parserErrors = null;

            helper.GetEncapsulateTableFuncInfo(m_logger);

            if (helper.BeginReplaceText < 0 || helper.EndReplaceText < 0)
            {
                return RefactorPostProcess(string.Empty, true);
            }

            StringBuilder declareVariables = new StringBuilder();
            StringBuilder parameters = new StringBuilder();

            bool isUsageMore100 = helper.VariableUsages.Count > 1;

            // The separator goes before every parameter after the first, so nothing is trimmed
            // afterwards. Usages with IsModified set get OUTPUT.
            foreach (UsageVariable item in helper.VariableUsages)
            {
                if (parameters.Length > 0)
                {
                    parameters.Append(", ");
                }

                if (isUsageMore100)
                {
                    parameters.AppendLine();
                }

                parameters.Append(item.Name);
                var variable = helper.DeclareVariables.FindItem(item) as DeclareVariable;

                if (variable != null)
                {
                    if (variable.IsTableVariable &&
                        m_metadataHelper.ServerVersion < ServerVersion.SQL2008)
                    {
                        throw new DataException(string.Format(
                            CultureInfo.InvariantCulture,
                            "Not valid use table type for {0} server",
                            m_metadataHelper.ServerVersion));
                    }
                    else
                    {
                        parameters.Append(variable.Type);

                        if (variable.IsTableVariable && !string.IsNullOrEmpty(variable.TableTypeScript))
                        {
                            declareVariables.AppendLine(variable.TableTypeScript);
                            declareVariables.AppendLine("GO");
                            declareVariables.AppendLine();
                            parameters.AppendFormat(CultureInfo.InvariantCulture, " READONLY");
                        }
                    }
                }
                else
                {
                    parameters.Append(" SQL_VARIANT");
                }

                if (item.IsModified)
                {
                    parameters.Append(" OUTPUT");
                }
            }

            result.Append(declareVariables);
            // Example, with @id declared and @x undeclared and modified: CREATE FUNCTION name, a
            // line break, "(", "\r\n@id<type>, \r\n@x SQL_VARIANT OUTPUT", a line break, ")", then
            // RETURNS TABLE.
            result.AppendFormat("CREATE FUNCTION {0}{2}({1}{2})\r\n" +
                "RETURNS TABLE\r\n",
                refactoredName.GetText(),
                parameters,
                isUsageMore100 ? "\r\n" : string.Empty);

            // SCHEMABINDING follows the helper's IsSchemaBinding flag.
            if (helper.IsSchemaBinding)
            {
                result.Append("WITH SCHEMABINDING\r\n");
            }

            result.Append("AS\r\nRETURN ");
            // The body is the exact source range from BeginReplaceText to EndReplaceText. Only
            // trailing '\r' characters are trimmed, so a trailing '\n' stays.
            string function = encapsulateRefactoringParameters.Source.Substring(helper.BeginReplaceText,
                helper.EndReplaceText - helper.BeginReplaceText).TrimEnd('\r');
            result.AppendFormat("{0}\r\n" +
                "GO", function);

            if (encapsulateRefactoringParameters.ModifySource)
            {
                StringBuilder builder = new StringBuilder(encapsulateRefactoringParameters.Source);
                builder.Remove(helper.BeginReplaceText, helper.EndReplaceText - helper.BeginReplaceText);
                string executeScript = string.Empty;

                parameters = new StringBuilder();

                // Call arguments carry OUTPUT for modified usages, and the last ", " is trimmed.
                foreach (UsageVariable item in helper.VariableUsages)
                {
                    parameters.Append(item.Name);

                    if (item.IsModified)
                    {
                        parameters.Append(" OUTPUT");
                    }

                    parameters.Append(", ");
                }

                if (parameters.Length > 0)
                {
                    parameters.Remove(parameters.Length - 2, 2);
                }

                // ReplaceType selects EXECUTE, a bare call, or a SELECT of ColumnList from the
                // function, with or without outer parentheses. A value not listed leaves the
                // selection removed with nothing inserted.
                switch (helper.ReplaceType)
                {
                    case EncapsulateRefactoringHelper.ReplaceTypes.ExecuteStatement:
                        executeScript = string.Format(CultureInfo.InvariantCulture,
                            "EXECUTE {0} {1}", refactoredName.GetText(), parameters);
                        break;

                    case EncapsulateRefactoringHelper.ReplaceTypes.ExecuteFunction:
                        executeScript = string.Format(CultureInfo.InvariantCulture,
                            "{0}({1})", refactoredName.GetText(), parameters);
                        break;

                    case EncapsulateRefactoringHelper.ReplaceTypes.SelectStatement:
                        executeScript = string.Format(CultureInfo.InvariantCulture,
                            "SELECT {2} FROM {0}({1})",
                            refactoredName.GetText(), parameters, helper.ColumnList);

                        break;

                    case EncapsulateRefactoringHelper.ReplaceTypes.SelectStatementWithParenthesis:
                        executeScript = string.Format(CultureInfo.InvariantCulture,
                            "(SELECT {2} FROM {0}({1}))",
                            refactoredName.GetText(), parameters, helper.ColumnList);
                        break;
                }

                if (helper.NeedSpaceBeforeReplaceText)
                {
                    executeScript = string.Format(CultureInfo.InvariantCulture, " {0}", executeScript);
                }

                builder.Insert(helper.BeginReplaceText, executeScript);
                encapsulateRefactoringParameters.Source = builder.ToString();
            }

            return RefactorPostProcess(result.ToString(), true);
        }

        /// <summary>
        /// Encapsulate selected t-sql script to the local stored procedure
        /// </summary>
        /// <param name="encapsulateRefactoringParameters">The specified parameters to create procedure</param>
        /// <returns>The string of the script for create procedure or empty string if a error occur</returns>
        public string EncapsulateStoredProcedure(
            EncapsulateRefactoringParameters encapsulateRefactoringParameters)
        {
            if (encapsulateRefactoringParameters == null)
            {
                throw new ArgumentNullException("encapsulateRefactoringParameters");
            }

            RefactorPrepare();

            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(
                encapsulateRefactoringParameters.EndSelection) == 0)
            {
                InternalProcessError(Resource.WARNINGNOTSELECTSCRIPT);

                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Schema.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG,
                    encapsulateRefactoringParameters.Schema);

                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Name.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG,
                    encapsulateRefactoringParameters.Name);

                return string.Empty;
            }

            ObjectName refactoredName = new ObjectName
            {
                Name = encapsulateRefactoringParameters.Name,
                SchemaName = encapsulateRefactoringParameters.Schema
            };
            refactoredName.SetNeedQuote();

            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(
                    encapsulateRefactoringParameters.EndSelection) > 0)
            {
                Location location = encapsulateRefactoringParameters.BeginSelection;
                encapsulateRefactoringParameters.BeginSelection = encapsulateRefactoringParameters.EndSelection;
                encapsulateRefactoringParameters.EndSelection = location;
            }

            StringBuilder result = new StringBuilder();

            InitializeParser();
            m_parser.ErrorAction = OnParserErrorAction;

            EncapsulateRefactoringHelper helper = new EncapsulateRefactoringHelper(
                encapsulateRefactoringParameters.BeginSelection,
                encapsulateRefactoringParameters.EndSelection,
                m_metadataHelper,
                m_parser,
                encapsulateRefactoringParameters.Source,
                AddWarning, ProcessError);

            m_parserErrors = new List<SyntaxError>();
            RunRefactoring(encapsulateRefactoringParameters.Source, false, null,
                   helper.StatementActionEncapsulateRefactorHandler);
            m_warnings.RemoveAll(IsParserWarning);

            foreach (SyntaxError syntaxError in m_parserErrors)
            {
                m_warnings.Add(new ParserWarning(syntaxError, syntaxError.ToString(),
                    Warning.MessageSeverity.High));
            }

            m_parserErrors = null;

            // false selects the variant of GetEncapsulateInfo used for procedures; the scalar
            // function path passes true.
            helper.GetEncapsulateInfo(m_logger, false);

            if (helper.BeginReplaceText < 0 || helper.EndReplaceText < 0)
            {
                return RefactorPostProcess(string.Empty, true);
            }

            StringBuilder declareVariables = new StringBuilder();
            StringBuilder parameters = new StringBuilder();

            bool isUsageMore100 = helper.VariableUsages.Count > 1;

            foreach (UsageVariable item in helper.VariableUsages)
            {
                if (parameters.Length > 0)
                {
                    parameters.Append(", ");
                }

                if (isUsageMore100)
                {
                    parameters.AppendLine();
                }

                parameters.Append(item.Name);
                var variable = helper.DeclareVariables.FindItem(item) as DeclareVariable;

                if (variable != null)
                {
                    if (variable.IsTableVariable &&
                        m_metadataHelper.ServerVersion < ServerVersion.SQL2008)
                    {
                        throw new DataException(string.Format(
                            CultureInfo.InvariantCulture,
                            "Not valid use table type for {0} server",
                            m_metadataHelper.ServerVersion));
                    }
                    else
                    {
                        parameters.Append(variable.Type);

                        if (variable.IsTableVariable && !string.IsNullOrEmpty(variable.TableTypeScript))
                        {
                            declareVariables.AppendLine(variable.TableTypeScript);
                            declareVariables.AppendLine("GO");
                            declareVariables.AppendLine();
                            parameters.AppendFormat(CultureInfo.InvariantCulture, " READONLY");
                        }
                    }
                }
                else
                {
                    parameters.Append(" SQL_VARIANT");
                }

                if (item.IsModified)
                {
                    parameters.Append(" OUTPUT");
                }
            }

            result.Append(declareVariables);

            // With several usages the suffix adds a line break after the name and another before
            // the closing parenthesis. With no usages the parentheses are left out. Example: no
            // usages give CREATE PROCEDURE name, then AS and BEGIN on their own lines; one usage
            // @a gives CREATE PROCEDURE name(@a<type>).
            string scriptSuffix = isUsageMore100 ? "\r\n" : string.Empty;

            string enclosedParams = parameters.Length == 0
                                        ? string.Empty
                                        : string.Format(CultureInfo.InvariantCulture,
                                            "({0}{1})",
                                            parameters,
                                            scriptSuffix);

            result.AppendFormat("CREATE PROCEDURE {0}{1}{2}\r\n" +
                "AS\r\nBEGIN\r\n",
                refactoredName.GetText(),
                scriptSuffix,
                enclosedParams);

            // The body comes from ExtractReplacedText with true, closed by END and GO.
            result.AppendFormat("{0}\r\n" +
                "END\r\n" +
                "GO", helper.ExtractReplacedText(encapsulateRefactoringParameters.Source, true));

            if (encapsulateRefactoringParameters.ModifySource)
            {
                StringBuilder builder = new StringBuilder(encapsulateRefactoringParameters.Source);
                builder.Remove(helper.BeginReplaceText, helper.EndReplaceText - helper.BeginReplaceText);
                string executeScript = string.Empty;

                parameters = new StringBuilder();

                // Arguments are comma-separated variable names, with OUTPUT on modified ones.
                foreach (UsageVariable item in helper.VariableUsages)
                {
                    if (parameters.Length > 0)
                    {
                        parameters.Append(", ");
                    }

                    parameters.Append(item.Name);

                    if (item.IsModified)
                    {
                        parameters.Append(" OUTPUT");
                    }
                }

                // Only ExecuteStatement produces a call; any other ReplaceType leaves
                // executeScript empty.
                if (helper.ReplaceType == EncapsulateRefactoringHelper.ReplaceTypes.ExecuteStatement)
                {
                    executeScript = string.Format(CultureInfo.InvariantCulture,
                        "EXECUTE {0} {1}",
                        refactoredName.GetText(),
                        parameters);
                }

                if (helper.NeedSpaceBeforeReplaceText)
                {
                    executeScript = string.Format(CultureInfo.InvariantCulture, " {0}", executeScript);
                }

                builder.Replace(builder.ToString(), executeScript + ";");
                encapsulateRefactoringParameters.Source = builder.ToString();
            }
            else
            {
                // Without ModifySource, Source is still overwritten, here with
                // SelectedTextFromQuery.
                StringBuilder builder = new StringBuilder(encapsulateRefactoringParameters.SelectedTextFromQuery);
                encapsulateRefactoringParameters.Source = builder.ToString();
            }

            return RefactorPostProcess(result.ToString(), true);
        }

        /// <summary>
        /// Encapsulate selected t-sql script to the local view
        /// </summary>
        /// <param name="encapsulateRefactoringParameters">The specified parameters to create view</param>
        /// <returns>The string of the script for create view or empty string if a error occur</returns>
        public string EncapsulateView(
            EncapsulateRefactoringParameters encapsulateRefactoringParameters)
        {
            if (encapsulateRefactoringParameters == null)
            {
                throw new ArgumentNullException("encapsulateRefactoringParameters");
            }

            RefactorPrepare();

            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(
                encapsulateRefactoringParameters.EndSelection) == 0)
            {
                InternalProcessError(Resource.WARNINGNOTSELECTSCRIPT);

                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Schema.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG,
                    encapsulateRefactoringParameters.Schema);

                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Name.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG,
                    encapsulateRefactoringParameters.Name);

                return string.Empty;
            }

            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(
                    encapsulateRefactoringParameters.EndSelection) > 0)
            {
                Location location = encapsulateRefactoringParameters.BeginSelection;
                encapsulateRefactoringParameters.BeginSelection = encapsulateRefactoringParameters.EndSelection;
                encapsulateRefactoringParameters.EndSelection = location;
            }

            ObjectName refactoredName = new ObjectName
            {
                Name = encapsulateRefactoringParameters.Name,
                SchemaName = encapsulateRefactoringParameters.Schema
            };
            refactoredName.SetNeedQuote();

            StringBuilder result = new StringBuilder();

            InitializeParser();
            m_parser.ErrorAction = OnParserErrorAction;

            EncapsulateRefactoringHelper helper = new EncapsulateRefactoringHelper(
                encapsulateRefactoringParameters.BeginSelection,
                encapsulateRefactoringParameters.EndSelection,
                m_metadataHelper,
                m_parser,
                encapsulateRefactoringParameters.Source,
                AddWarning, ProcessError);

            m_parserErrors = new List<SyntaxError>();
            RunRefactoring(encapsulateRefactoringParameters.Source, false, null,
                   helper.StatementActionEncapsulateRefactorHandler);
            m_warnings.RemoveAll(IsParserWarning);

            foreach (SyntaxError syntaxError in m_parserErrors)
            {
                m_warnings.Add(new ParserWarning(syntaxError, syntaxError.ToString(),
                    Warning.MessageSeverity.High));
            }

            m_parserErrors = null;

            // A view takes no parameters, so this path builds no parameter list from variable
            // usages.
            helper.GetEncapsulateViewInfo(m_logger);

            if (helper.BeginReplaceText < 0 || helper.EndReplaceText < 0)
            {
                return RefactorPostProcess(string.Empty, true);
            }

            StringBuilder declareVariables = new StringBuilder();

            result.Append(declareVariables);

            result.AppendFormat("CREATE VIEW {0}\r\n",
                refactoredName.GetText());

            if (helper.IsSchemaBinding)
            {
                result.Append("WITH SCHEMABINDING\r\n");
            }

            result.Append("AS\r\n");
            // Same extraction as the table function: the exact selected range with trailing
            // carriage returns trimmed.
            string view = encapsulateRefactoringParameters.Source.Substring(helper.BeginReplaceText,
                helper.EndReplaceText - helper.BeginReplaceText).TrimEnd('\r');
            result.AppendFormat("{0}\r\n" +
                "GO", view);

            if (encapsulateRefactoringParameters.ModifySource)
            {
                StringBuilder builder = new StringBuilder(encapsulateRefactoringParameters.Source);
                builder.Remove(helper.BeginReplaceText, helper.EndReplaceText - helper.BeginReplaceText);
                string executeScript = string.Empty;

                // The replacement selects ColumnList from the new view, with or without outer
                // parentheses. Any other ReplaceType inserts nothing.
                switch (helper.ReplaceType)
                {
                    case EncapsulateRefactoringHelper.ReplaceTypes.SelectStatement:
                        executeScript = string.Format(CultureInfo.InvariantCulture,
                            "SELECT {1} FROM {0}",
                            refactoredName.GetText(),
                            helper.ColumnList);
                        break;

                    case EncapsulateRefactoringHelper.ReplaceTypes.SelectStatementWithParenthesis:
                        executeScript = string.Format(CultureInfo.InvariantCulture,
                            "(SELECT {1} FROM {0})",
                            refactoredName.GetText(),
                            helper.ColumnList);
                        break;
                }

                if (helper.NeedSpaceBeforeReplaceText)
                {
                    executeScript = string.Format(CultureInfo.InvariantCulture, " {0}", executeScript);
                }

                builder.Insert(helper.BeginReplaceText, executeScript);
                encapsulateRefactoringParameters.Source = builder.ToString();
            }

            return RefactorPostProcess(result.ToString(), true);
        }

        /// <summary>
        /// Expands shortcuts in a script that uses wildcard character in select queries
        /// </summary>
        /// <param name="sourceText">Script for transforming</param>
        public string ExpandWildcards(string sourceText)
        {
            RefactorPrepare();
            // Starting from an empty list keeps entries from an earlier QualifyObjectNames call
            // out of this run.
            m_refactors.Clear();

            // One instance serves two entries, so RunRefactors finds the same object for tokens
            // matching either key.
            ExpandWildcardsInSelect expandWildxardsRefactor = new ExpandWildcardsInSelect(m_logger);
            m_refactors.Add(new RefactorEntry(2568, expandWildxardsRefactor));
            m_refactors.Add(new RefactorEntry(2741, expandWildxardsRefactor));

            var expandWildcardsInTriggerRefactor = new ExpandWildcardsInTrigger(m_logger);
            m_refactors.Add(new RefactorEntry(1942, expandWildcardsInTriggerRefactor));
            m_refactors.Add(new RefactorEntry(1681, expandWildcardsInTriggerRefactor));

            var expWildcardsDeclare = new ExpandWildcardsInDeclareTableVariable(m_logger);
            m_refactors.Add(new RefactorEntry(2270, expWildcardsDeclare));

            // Called after the refactors are registered. In single-thread mode the loaders are
            // appended to m_refactors behind them; with UseMultiCPU they run through
            // LoadScriptObjects instead.
            InitializeScriptObjectsLoaders();

            // ProcessRefactorStatementTask serves worker threads and
            // StatementActionRefactorHandler the calling thread; UseMultiCPU decides which path is
            // taken.
            RunRefactoring(sourceText, UseMultiCPU, ProcessRefactorStatementTask,
                StatementActionRefactorHandler, LoadScriptObjects);

            // The result is every statement's text, garbage included, read after the refactors
            // ran, prefixed by the warnings header.
            return RefactorPostProcess(m_refactoredText.ToString(), true);
        }

        /// <summary>
        /// Find unused parameters and variables
        /// </summary>
        /// <param name="source">t-sql script to handle</param>
        /// <returns>The list of syntax error messages</returns>
        public ReadOnlyCollection<SyntaxError> FindUnusedParametersAndVariable(string source)
        {
            RefactorPrepare();
            // Same order as in the encapsulations: the parser is created first, so the error
            // callback set next survives into RunRefactoring.
            InitializeParser();
            m_parser.ErrorAction = OnParserErrorAction;
            FindUnusedVariableHelper helper = new FindUnusedVariableHelper(m_metadataHelper, m_logger);

            m_parserErrors = new List<SyntaxError>();

            RunRefactoring(source, UseMultiCPU,
                helper.ProcessTask, helper.StatementActionHandler, helper.ProcessTaskResults);

            // Syntax errors come first in the returned list, followed by the helper's Errors.
            List<SyntaxError> result = new List<SyntaxError>(m_parserErrors);
            m_parserErrors = null;

            // In single-thread mode no worker results are handed over, so the helper's own
            // TaskResults are processed here before its Errors are read.
            if (!UseMultiCPU)
            {
                helper.ProcessTaskResults(helper.TaskResults);
            }

            result.AddRange(helper.Errors);

            return result.AsReadOnly();
        }

        /// <summary>
        /// Apply formatting and formatting options to t-sql script
        /// </summary>
        /// <param name="metadataHelper">Metadata helper</param>
        /// <param name="objectsList">List of objects</param>
        /// <param name="formattingOptions">Formatting options</param>
        /// <returns>Refactored text</returns>
        public string FormatObjects(
            MetadataHelper metadataHelper,
            List<ISqlCommentedObject> objectsList,
            FormattingOptions formattingOptions)
        {
            // Two independent clones are made. The first receives formatted bodies, the second
            // keeps the original text, and the diff between them becomes the returned script.
            Scripting structureScripting1 = RefactorHelper.CloneScripting(metadataHelper);
            Scripting structureScripting2 = RefactorHelper.CloneScripting(metadataHelper);

            List<DiffObject> objects = new List<DiffObject>();

            foreach (ISqlCommentedObject obj in objectsList)
            {
                // Objects are found in each clone by class and Id. A result that is not a
                // commented object leaves the entry null, and it is still added to the list.
                ISqlCommentedObject commentedObj = structureScripting1.GetObject(
                        obj.ObjectClass,
                        obj.Id) as ISqlCommentedObject;

                ISqlCommentedObject commentedObjCopy = structureScripting2.GetObject(
                        obj.ObjectClass,
                        obj.Id) as ISqlCommentedObject;

                if (commentedObj != null)
                {
                    commentedObj.Body.Body = FormattingRules.FormatSql(
                        commentedObj.Body.Body,
                        formattingOptions);
                }

                // The DiffObject gets true as its third argument. GenerateSyncScrypt only
                // synchronizes entries whose Marked is set.
                objects.Add(new DiffObject(commentedObj, commentedObjCopy, true));
            }

            // true is passed as the direction, which CreateDiffProject maps to backward
            // synchronization.
            return GenerateSyncScrypt(objects, structureScripting1, structureScripting2, true);
        }

        /// <summary>
        /// Gets natural keys list for specified table
        /// </summary>
        /// <param name="table">Specified table</param>
        /// <returns>List with primary keys</returns>
        [CLSCompliant(false)]
        public static IList<IList<IColumn>> GetNaturalColumnsList(SqlTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            // One inner list per entry of table.PrimaryKeys, each holding that key's columns in
            // enumeration order. A table without primary keys yields an empty outer list.
            var primaryKeyList = new List<IList<IColumn>>();

            foreach (SqlPrimaryKey primaryKey in table.PrimaryKeys)
            {
                List<IColumn> keyColumnList = new List<IColumn>();

                foreach (IColumn column in primaryKey.Columns)
                {
                    keyColumnList.Add(column);
                }

                primaryKeyList.Add(keyColumnList);
            }

            return primaryKeyList;
        }

        /// <summary>
        /// Initializes parser with default parameters
        /// </summary>
        /// <remarks>Must call min once.
        /// Reinitialize parser with default for each run</remarks>
        public void InitializeParser()
        {
            // Returns early while a parser exists and keeps the callbacks already set on it.
            // RunRefactoring nulls m_parser in its finally block, so the next call builds a new
            // parser.
            if (m_parser != null)
            {
                return;
            }

            // The grammar is shared through GrammarLoader; UnloadParser releases it for every
            // instance.
            Grammar grammar = GrammarLoader.Grammar;
            // Tree mode with parse errors collected. The token, reduction, error and statement
            // callbacks start empty and are attached per run, while parser progress is routed to
            // OnProgressInfoActionHandler.
            m_parser = new Parser(new Tokenizer(grammar), ProgressInfo)
            {
                Mode = Parser.TokenMode.Tree,
                States = Parser.OptionStates.CollectParseErrors,
                TokenAction = null,
                ReductionAction = null,
                ErrorAction = null,
                StatementAction = null,
                ProgressInfoAction = OnProgressInfoActionHandler
            };
            m_parser.States |= Parser.OptionStates.RemovePrimaryComments | Parser.OptionStates.RemoveSecondaryComments;

            // Progress uses a 0 to 100 range, and OnProgressInfoActionHandler moves it during
            // parsing.
            ProgressInfo?.SetMin(0);
            ProgressInfo?.SetMax(100);
            ProgressInfo?.SetTo(0);
        }

        /// <summary>
        /// Encapsulate selected t-sql script to the local variable
        /// </summary>
        /// <param name="source">The source script for refactroring</param>
        /// <param name="beginSelection">The begin location of selected script</param>
        /// <param name="endSelection">The end location of selected script</param>
        /// <param name="variableName">The name of local variable for result of the encapsulate expression</param>
        /// <returns>The refactored script</returns>
        public string IntroduceVariable(string source,
            Location beginSelection, 
            Location endSelection, 
            string variableName)
        {
            if (beginSelection == null)
            {
                throw new ArgumentNullException("beginSelection");
            }

            if (variableName == null)
            {
                throw new ArgumentNullException("variableName");
            }

            RefactorPrepare();

            // Uses the same empty-selection rule as the encapsulations, but here it is checked
            // before the variable name.
            if (beginSelection.CompareTo(endSelection) == 0)
            {
                InternalProcessError(Resource.WARNINGNOTSELECTSCRIPT);

                return string.Empty;
            }

            char? invalidChar;

            // The name must pass IsValidVariable and be at most MAX_NAME_LENGTH characters long.
            if (!StringHelper.IsValidVariable(variableName, out invalidChar))
            {
                InternalProcessError(Resource.ERROR_INCORECT_VARIABLE_NAME, variableName);
                return string.Empty;
            }

            if (variableName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.VARIABLE_NAME_IS_TOO_LONG,
                    variableName);

                return string.Empty;
            }

            if (beginSelection.CompareTo(endSelection) > 0)
            {
                Location location = beginSelection;
                beginSelection = endSelection;
                endSelection = location;
            }

            // The result starts as the whole source and is edited in place. When no replacement
            // range is found, it is returned unchanged under the warnings header.
            StringBuilder result = new StringBuilder(source);

            // No ErrorAction is attached here, so parser errors reach Warnings only through
            // RunRefactoring's ParserWarning path.
            InitializeParser();

            EncapsulateRefactoringHelper helper = new EncapsulateRefactoringHelper(
                beginSelection,
                endSelection,
                m_metadataHelper,
                m_parser,
                source,
                AddWarning,
                ProcessError);

            RunRefactoring(source, false, null,
                helper.StatementActionEncapsulateRefactorHandler);
            helper.GetEncapsulateInfoForIntroduceVariable(m_logger);

            if (helper.BeginReplaceText < 0 || helper.EndReplaceText < 0)
            {
                return RefactorPostProcess(result.ToString(), true);
            }

            // The selection is replaced by the variable name at the same offset, with a leading
            // space when NeedSpaceBeforeReplaceText is set.
            result.Remove(helper.BeginReplaceText, helper.EndReplaceText - helper.BeginReplaceText);
            string replacedText = variableName;

            if (helper.NeedSpaceBeforeReplaceText)
            {
                replacedText = string.Format(CultureInfo.InvariantCulture, " {0}", replacedText);
            }

            result.Insert(helper.BeginReplaceText, replacedText);
            string garbagesBeforeModifiedStatement = helper.GarbagesBeforeModifiedStatement;

            // When both positions coincide, SET and then DECLARE are inserted at one offset, so
            // the later insert lands in front. Example, assuming both are the start of SELECT 1 +
            // 2 with 1 + 2 selected and @v: the text becomes DECLARE @v SQL_VARIANT;, SET @v = 1 +
            // 2; and SELECT @v on successive lines, each after garbagesBeforeModifiedStatement.
            // The declared type is SQL_VARIANT in every case.
            if (helper.InsertSetPosition == helper.FirstModifiedStatementPosition)
            {
                result.Insert(helper.FirstModifiedStatementPosition, string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}SET {1} = {2};\r\n",
                    garbagesBeforeModifiedStatement, variableName,
                    helper.ExtractReplacedText(source, true)));

                result.Insert(helper.FirstModifiedStatementPosition, string.Format(
                    CultureInfo.InvariantCulture, "{0}DECLARE {1} {2};\r\n",
                    garbagesBeforeModifiedStatement, variableName, "SQL_VARIANT"));
            }
            else
            {
                // Otherwise an assignment "@v = expression," followed by GarbagesAfterSetStatement
                // goes in at InsertSetPosition, and only the DECLARE goes before the first
                // modified statement.
                result.Insert(helper.InsertSetPosition, string.Format(
                    CultureInfo.InvariantCulture,
                    "{0} = {1},{2}",
                    variableName,
                    helper.ExtractReplacedText(source, true),
                    helper.GarbagesAfterSetStatement));

                result.Insert(helper.FirstModifiedStatementPosition, string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}DECLARE {1} {2};\r\n",
                    garbagesBeforeModifiedStatement, variableName, "SQL_VARIANT"));
            }

            // A variable that is already declared only adds a warning; the rewritten script is
            // still returned.
            if (helper.DeclareVariables.Contains(variableName))
            {
                AddWarning(string.Format(CultureInfo.InvariantCulture,
                    Resource.WARNING_VARIABLE_ALREADY_DECLARED,
                    variableName), null);
            }

            return RefactorPostProcess(result.ToString(), true);
        }

        /// <summary>
        /// Loads parameters default values from metadata
        /// </summary>
        /// <param name="sqlCommentedObject">Object for load default parameters values</param>
        /// <returns>Dictionary with default parameters values</returns>
        /// <remarks>Not including AssemblyProcedures</remarks>
        [CLSCompliant(false)]
        public IDictionary<string, string> LoadParametersDefaultValues(SqlCommentedObject sqlCommentedObject)
        {
            if (sqlCommentedObject == null)
            {
                InternalProcessError(Resource.CANNOTLOADDEFAULTVALUESNULLOBJECT);

                return null;
            }

            // Only functions and procedures are accepted. The error paths return null when
            // ProcessError does not throw.
            if (!(sqlCommentedObject is SqlFunction) &&
                !(sqlCommentedObject is SqlProcedure))
            {
                InternalProcessError(Resource.CANNOTLOADDEFAULTVALUESWRONGOBJECT,
                    sqlCommentedObject.Name);

                return null;
            }

            // The helper is disposed after loading. No RefactorPrepare runs, so Warnings are left
            // as they were.
            using (DefaultValueLoadingHelper helper = new DefaultValueLoadingHelper(
                    m_metadataHelper, m_progressInfo, m_logger, ProcessError))
            {
                return helper.Load(sqlCommentedObject);
            }
        }

        /// <summary>
        /// 100% Qualify for each object name in T-SQL script
        /// </summary>
        /// <param name="sourceText">Script to qualify</param>
        public string QualifyObjectNames(string sourceText)
        {
            RefactorPrepare();
            // The list is cleared and the loaders are registered before any qualifier. In
            // single-thread mode they therefore precede every qualifier in m_refactors.
            m_refactors.Clear();
            InitializeScriptObjectsLoaders();

            // Each refactor is one instance that may be registered under several keys. Some keys
            // also carry several refactors; for example the DML trigger qualifier and the trigger
            // wildcard expander both use 1942 and 1681.
            QualifyNameTable qualifyNameTableRefactor = new QualifyNameTable(m_logger);
            m_refactors.Add(new RefactorEntry(2002, qualifyNameTableRefactor));
            m_refactors.Add(new RefactorEntry(1739, qualifyNameTableRefactor));

            QualifyNameTruncate qualifyNameTruncateRefactor = new QualifyNameTruncate(m_logger);
            m_refactors.Add(new RefactorEntry(2702, qualifyNameTruncateRefactor));

            QualifyNameAlterAuthorization qualifyNameAlterAuthorization =
                new QualifyNameAlterAuthorization(m_logger);
            m_refactors.Add(new RefactorEntry(1665, qualifyNameAlterAuthorization));

            QualifyNameCreateSchema qualifyNameCreateSchema = new QualifyNameCreateSchema(m_logger);
            m_refactors.Add(new RefactorEntry(1983, qualifyNameCreateSchema));

            QualifyNameAlterSchema qualifyNameAlterSchema = new QualifyNameAlterSchema(m_logger);
            m_refactors.Add(new RefactorEntry(1715, qualifyNameAlterSchema));

            QualifyNameAlterResourceGovernor qualifyNameAlterResourceGovernor =
                new QualifyNameAlterResourceGovernor(m_logger);
            m_refactors.Add(new RefactorEntry(1711, qualifyNameAlterResourceGovernor));

            QualifyNameCreateSynonym qualifyNameCreateSynonym =
                new QualifyNameCreateSynonym(m_logger);
            m_refactors.Add(new RefactorEntry(2001, qualifyNameCreateSynonym));

            QualifyNameQueue qualifyNameQueue = new QualifyNameQueue(m_logger);
            m_refactors.Add(new RefactorEntry(1975, qualifyNameQueue));
            m_refactors.Add(new RefactorEntry(1707, qualifyNameQueue));

            QualifyNameAlterProcedure qualifyNameAlterProcedure = new QualifyNameAlterProcedure(m_logger);
            m_refactors.Add(new RefactorEntry(1704, qualifyNameAlterProcedure));

            QualifyNameCreateRuleDefault qualifyNameCreateRuleDefault =
                new QualifyNameCreateRuleDefault(m_logger);
            m_refactors.Add(new RefactorEntry(1982, qualifyNameCreateRuleDefault));
            m_refactors.Add(new RefactorEntry(1941, qualifyNameCreateRuleDefault));

            QualifyNameFulltextIndex qualifyNameFulltextIndex = new QualifyNameFulltextIndex(m_logger);
            m_refactors.Add(new RefactorEntry(1955, qualifyNameFulltextIndex));
            m_refactors.Add(new RefactorEntry(1693, qualifyNameFulltextIndex));

            QualifyNameCreateIndex qualifyNameCreateIndex = new QualifyNameCreateIndex(m_logger);
            m_refactors.Add(new RefactorEntry(1959, qualifyNameCreateIndex));
            m_refactors.Add(new RefactorEntry(1998, qualifyNameCreateIndex));
            m_refactors.Add(new RefactorEntry(2007, qualifyNameCreateIndex));
            m_refactors.Add(new RefactorEntry(1930, qualifyNameCreateIndex));

            QualifyNameAlterIndex qualifyNameAlterIndex = new QualifyNameAlterIndex(m_logger);
            m_refactors.Add(new RefactorEntry(1697, qualifyNameAlterIndex));

            QualifyNameEnableDisableTrigger qualifyNameEnableDisableTrigger =
                new QualifyNameEnableDisableTrigger(m_logger);
            m_refactors.Add(new RefactorEntry(2158, qualifyNameEnableDisableTrigger));
            m_refactors.Add(new RefactorEntry(2134, qualifyNameEnableDisableTrigger));

            QualifyNameDmlTrigger qualifyNameDmlTrigger = new QualifyNameDmlTrigger(m_logger);
            m_refactors.Add(new RefactorEntry(1942, qualifyNameDmlTrigger));
            m_refactors.Add(new RefactorEntry(1681, qualifyNameDmlTrigger));

            QualifyNameCreateStatistics qualifyNameCreateStatistics = new QualifyNameCreateStatistics(m_logger);
            m_refactors.Add(new RefactorEntry(1999, qualifyNameCreateStatistics));

            QualifyNameUpdateStatistics qualifyNameUpdateStatistics = new QualifyNameUpdateStatistics(m_logger);
            m_refactors.Add(new RefactorEntry(2714, qualifyNameUpdateStatistics));

            QualifyNameGrantRevokeDeny qualifyNameGrantRevokeDeny = new QualifyNameGrantRevokeDeny(m_logger);
            m_refactors.Add(new RefactorEntry(2283, qualifyNameGrantRevokeDeny));
            m_refactors.Add(new RefactorEntry(2547, qualifyNameGrantRevokeDeny));
            m_refactors.Add(new RefactorEntry(2132, qualifyNameGrantRevokeDeny));

            QualifyNameDropTrigger qualifyNameDropTrigger = new QualifyNameDropTrigger(m_logger);
            m_refactors.Add(new RefactorEntry(2155, qualifyNameDropTrigger));

            QualifyNameDrop qualifyNameDrop = new QualifyNameDrop(m_logger);
            m_refactors.Add(new RefactorEntry(2153, qualifyNameDrop));

            QualifyNameAddSignature qualifyNameAddSignature = new QualifyNameAddSignature(m_logger);
            m_refactors.Add(new RefactorEntry(1647, qualifyNameAddSignature));

            QualifyNameDropSignature qualifyNameDropSignature = new QualifyNameDropSignature(m_logger);
            m_refactors.Add(new RefactorEntry(2152, qualifyNameDropSignature));

            QualifyNameExecute qualifyNameExecute = new QualifyNameExecute(m_logger);
            m_refactors.Add(new RefactorEntry(2205, qualifyNameExecute));

            QualifyNameTableSource qualifyNameTableSource = new QualifyNameTableSource(m_logger);
            m_refactors.Add(new RefactorEntry(2674, qualifyNameTableSource));

            QualifyNameQualifiedFunction qualifyNameQualifiedFunction = new QualifyNameQualifiedFunction(m_logger);
            m_refactors.Add(new RefactorEntry(2476, qualifyNameQualifiedFunction));

            QualifyNameIntoClauseInSelect qualifyNameIntoClauseInSelect =
                new QualifyNameIntoClauseInSelect(m_logger);
            m_refactors.Add(new RefactorEntry(2338, qualifyNameIntoClauseInSelect));

            QualifyNameSelectStatement qualifyNameSelectStatement = new QualifyNameSelectStatement(m_logger);
            m_refactors.Add(new RefactorEntry(2568, qualifyNameSelectStatement));
            m_refactors.Add(new RefactorEntry(2741, qualifyNameSelectStatement));
            m_refactors.Add(new RefactorEntry(2131, qualifyNameSelectStatement));
            m_refactors.Add(new RefactorEntry(2713, qualifyNameSelectStatement));
            m_refactors.Add(new RefactorEntry(2370, qualifyNameSelectStatement));
            m_refactors.Add(new RefactorEntry(2330, qualifyNameSelectStatement));

            // Besides qualifying names, this run expands wildcards in triggers and table-variable
            // declarations. It does not expand them in SELECT statements, because
            // ExpandWildcardsInSelect is not registered here.
            ExpandWildcardsInTrigger expandWildcardsInTriggerRefactor = new ExpandWildcardsInTrigger(m_logger);
            m_refactors.Add(new RefactorEntry(1942, expandWildcardsInTriggerRefactor));
            m_refactors.Add(new RefactorEntry(1681, expandWildcardsInTriggerRefactor));

            ExpandWildcardsInDeclareTableVariable expandWildcardsInDeclareTableVariable =
                new ExpandWildcardsInDeclareTableVariable(m_logger);
            m_refactors.Add(new RefactorEntry(2270, expandWildcardsInDeclareTableVariable));

            QualifyNameTableDestination qualifyNameTableDestination = new QualifyNameTableDestination(m_logger);
            m_refactors.Add(new RefactorEntry(2328, qualifyNameTableDestination));

            QualifyNameOutputClause qualifyNameOutputClause = new QualifyNameOutputClause(m_logger);
            m_refactors.Add(new RefactorEntry(2435, qualifyNameOutputClause));

            QualifyNameReferences qualifyNameReferences = new QualifyNameReferences(m_logger);
            m_refactors.Add(new RefactorEntry(1898, qualifyNameReferences));
            m_refactors.Add(new RefactorEntry(2659, qualifyNameReferences));

            QualifyNameSetStatement qualifyNameSetStatement = new QualifyNameSetStatement(m_logger);
            m_refactors.Add(new RefactorEntry(2595, qualifyNameSetStatement));

            QualifyNameNextValueFor qualifyNameNextValueFor = new QualifyNameNextValueFor(m_logger);
            m_refactors.Add(new RefactorEntry(2387, qualifyNameNextValueFor));

            // Same run path as ExpandWildcards, including the loader task used in multi-CPU mode.
            RunRefactoring(sourceText, UseMultiCPU, ProcessRefactorStatementTask,
                StatementActionRefactorHandler, LoadScriptObjects);

            return RefactorPostProcess(m_refactoredText.ToString(), true);
        }

        /// <summary>
        /// Safe renames the object and the references to that object, including references in scripts
        /// </summary>
        /// <param name="obj">Object which need to rename</param>
        /// <param name="schemaName">Specified schema name</param>
        /// <param name="newName">New name fro specified object</param>
        /// <returns>The refactored script</returns>
        [CLSCompliant(false)]
        public string SmartRename(SqlObject obj, string schemaName, string newName)
        {
            RefactorPrepare();

            // The target name is built before validation. schemaName must be non-null, because its
            // Length is read below.
            ObjectName refactoredName = new ObjectName
            {
                Name = newName,
                SchemaName = schemaName
            };
            refactoredName.SetNeedQuote();

            // Tables and views later take the multi-object pairing path. Functions and procedures
            // are also accepted, and table type objects are rejected explicitly.
            bool isSupportedType = obj is SqlView || obj is SqlTable;

            if ((!isSupportedType &&
                 !(obj is SqlFunction ||
                   obj is SqlProcedure)) ||
                obj is Sql2008TableTypeObject)
            {
                InternalProcessError(Resource.RENAMEOBJECTBADTYPE,
                    refactoredName);

                return string.Empty;
            }

            if (string.IsNullOrEmpty(refactoredName.Name))
            {
                InternalProcessError(Resource.RENAMEOBJECTEMPTYNAME);
                return string.Empty;
            }

            if (refactoredName.Name.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG,
                    refactoredName.Name);

                return string.Empty;
            }

            if (refactoredName.SchemaName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG,
                    refactoredName.SchemaName);

                return string.Empty;
            }

            // An existing object with the new name is an error unless it is obj itself, so
            // renaming an object to its own name passes this check.
            ObjectItem item = m_metadataHelper.FindObject(refactoredName, SqlTypes.Object);

            if (item != null && item.Obj != obj)
            {
                InternalProcessError(Resource.OBJECTALREADYEXIST,
                    refactoredName.ToString());

                return string.Empty;
            }

            SmartRenameHelper helper = new SmartRenameHelper(obj,
                refactoredName, m_metadataHelper, m_progressInfo, m_logger,
                OutputOptions);
            StringBuilder result = new StringBuilder();

            // Every commented object is queued, including obj itself when it is one.
            List<SqlCommentedObject> commentedObjects = new List<SqlCommentedObject>();

            foreach (SqlObject o in helper.MetadataHelper.Scripting.Objects)
            {
                SqlCommentedObject sqlCommentedObject = o as SqlCommentedObject;
                if (sqlCommentedObject != null)
                {
                    commentedObjects.Add(sqlCommentedObject);
                }
            }

            RefactorThreadHelper threadHelper =
                new RefactorThreadHelper(helper, commentedObjects,
                helper.ProcessTextObject,
                UseMultiCPU);
            threadHelper.Start();

            // Tables, views and queues are processed on the calling thread while the workers
            // handle the queued objects.
            foreach (SqlTable table in helper.MetadataHelper.Scripting.Tables)
            {
                helper.ProcessSubObjExpressions(table);
            }

            foreach (SqlView view in helper.MetadataHelper.Scripting.Views)
            {
                helper.ProcessSubObjExpressions(view);
            }

            // Each queue is passed as Sql2005Queue; a queue of another class arrives as null.
            foreach (SqlObject queue in helper.MetadataHelper.Scripting.Queues)
            {
                helper.RenameProcedureInQueue(queue as Sql2005Queue);
            }

            // Synonyms, the rename itself and extended properties are handled only after all
            // workers finish.
            threadHelper.WaitFinishRefactors();

            helper.ProcessSynonyms();
            helper.RenameObject(ProcessError);
            helper.RenameObjectInExtendedProperties();

            // For tables and views, every object the helper changed is paired with the live
            // top-level object that has the same Id. For modules, the original is paired with
            // helper.Obj. SynchronizeWithDependencies uses these pairs to compare each old object
            // with its renamed copy.
            Dictionary<ISqlObject, ISqlObject> dictionary = new Dictionary<ISqlObject, ISqlObject>();
            if (isSupportedType)
            {
                foreach (SqlObject obj1 in helper.Objects)
                {
                    SqlObject sqlObject = m_metadataHelper.Scripting.GetTopObjectById(obj1.Id);
                    if (sqlObject != null)
                    {
                        dictionary.Add(sqlObject, obj1);
                    }
                }
            }
            else
            {
                dictionary.Add(obj, helper.Obj);
            }

            string script = GenerateRenameFinalScript(helper, dictionary);
            result.Append(script);

            m_warnings.AddRange(helper.RefactorMessages);
            return RefactorPostProcess(result.ToString());
        }

        /// <summary>
        /// Safe renames the column and the references to that column, including references in scripts
        /// </summary>
        /// <param name="column">Column which need to rename</param>
        /// <param name="newName">New name fro specified column</param>
        /// <returns>The refactored script</returns>
        [CLSCompliant(false)]
        public string SmartRenameColumn(SqlColumn column, string newName)
        {
            // Every check runs before RefactorPrepare, so a failed check leaves the previous
            // operation's warnings in place. Null arguments throw instead of going through
            // ProcessError.
            if (newName == null)
            {
                throw new ArgumentNullException("newName");
            }

            // The length test comes before the emptiness test. An empty name therefore passes here
            // and reaches RENAMECOLUMNEMPTYNAME further down.
            if (newName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.COLUMN_NAME_IS_TOO_LONG, newName);
                return string.Empty;
            }

            if (column == null)
            {
                throw new ArgumentNullException("column");
            }

            if (column.Parent == null)
            {
                InternalProcessError(Resource.RENAMECOLUMNNULLPARENT);
                return string.Empty;
            }

            if (!(column.Parent is SqlView || column.Parent is SqlTable) ||
                column.Parent is Sql2008TableTypeObject)
            {
                InternalProcessError(Resource.RENAMECOLUMNBADPARENTTYPE);
                return string.Empty;
            }

            if (column.Parent.IsSystemObject)
            {
                InternalProcessError(Resource.RENAMECOLUMNSYSTEMPARENT);
                return string.Empty;
            }

            if (string.IsNullOrEmpty(newName))
            {
                InternalProcessError(Resource.RENAMECOLUMNEMPTYNAME);
                return string.Empty;
            }

            // Clashes are found with the metadata helper's EqualsString, so case handling follows
            // the metadata. The renamed column itself is included, so renaming a column to its
            // current name fails here.
            ITabledObject tablesObject = column.Parent as ITabledObject;

            if (tablesObject != null)
            {
                foreach (SqlColumn col in tablesObject.Columns)
                {
                    if (m_metadataHelper.EqualsString(col.Name, newName))
                    {
                        InternalProcessError(Resource.RENAMECOLUMNALREADYEXISTS,
                            newName);
                        return string.Empty;
                    }
                }
            }

            Sql2012Table sql2012Table = column.Parent as Sql2012Table;

            if (sql2012Table != null && sql2012Table.IsFileTable)
            {
                InternalProcessError(Resource.ERROR_RENAME_COLUMN_FILE_TABLE);

                return string.Empty;
            }

            // name keeps the text as given, while newName becomes the square-bracket form when
            // NeedQuoteSqlName says so. The helper receives both.
            string name = newName;

            if (StringHelper.NeedQuoteSqlName(newName))
            {
                newName = StringHelper.QuoteString(newName, StringHelper.QuoteType.SquareBracket);
            }

            RefactorPrepare();

            // The using block disposes the helper once the script is built or an exception leaves
            // the block.
            using (SmartRenameColumnHelper helper =
                new SmartRenameColumnHelper(column, newName, name,
                m_metadataHelper, m_progressInfo, m_logger,
                OutputOptions))
            {
                StringBuilder result = new StringBuilder();

                List<SqlCommentedObject> commentedObjects =
                    new List<SqlCommentedObject>();

                foreach (SqlObject obj in helper.MetadataHelper.Scripting.Objects)
                {
                    SqlCommentedObject sqlCommentedObject = obj as SqlCommentedObject;
                    if (sqlCommentedObject != null)
                    {
                        commentedObjects.Add(sqlCommentedObject);
                    }
                }

                RefactorThreadHelper threadHelper =
                    new RefactorThreadHelper(helper, commentedObjects,
                    helper.ProcessTextObject,
                    UseMultiCPU);
                threadHelper.Start();

                // Table expressions are handled on the calling thread while the workers run.
                foreach (SqlTable table in helper.MetadataHelper.Scripting.Tables)
                {
                    helper.ObjectFoundInExpressions(table);
                }

                // Sub-objects and the column itself are renamed only after every queued object is
                // processed. The parent table or view is the master object of the final diff.
                threadHelper.WaitFinishRefactors();

                helper.ProcessSubObjects();
                helper.RenameSourceColumn();
                result.Append(GenerateRenameFinalScript(column.Parent, helper));
                m_warnings.AddRange(helper.RefactorMessages);

                return RefactorPostProcess(result.ToString());
            }
        }

        /// <summary>
        /// Split table to primary and secondary tables
        /// </summary>
        /// <param name="primaryTable">Table to split</param>
        /// <param name="secondaryTable">New table to split</param>
        /// <returns>Synchronized scripts from original to changed state. 
        /// This function don't synchronize original scripter state with changed state</returns> 
        [CLSCompliant(false)]
        public string SplitTable(SqlTable primaryTable, SecondaryTable secondaryTable)
        {
            if (primaryTable == null)
            {
                throw new ArgumentNullException("primaryTable");
            }

            if (secondaryTable == null)
            {
                throw new ArgumentNullException("secondaryTable");
            }

            RefactorPrepare();

            // The helper works on m_metadataHelper. Conditions are checked after RefactorPrepare,
            // so warnings the checks add stay in this operation's Warnings.
            SplitTableHelper helper = SplitTableHelper.CreateSplitTableHelper(primaryTable,
                secondaryTable, m_metadataHelper, m_progressInfo, m_logger,
                ProcessError, OutputOptions);

            if (!CheckConditionsForSplitTable(helper, primaryTable, secondaryTable))
            {
                return string.Empty;
            }

            // Trigger handling and the select script are prepared before the commented objects are
            // queued.
            helper.ProcessDmlTrigges();
            helper.PrepareSelectScript();

            List<SqlCommentedObject> commentedObjects = new List<SqlCommentedObject>();

            foreach (SqlObject obj in helper.MetadataHelper.Scripting.Objects)
            {
                SqlCommentedObject sqlCommentedObject = obj as SqlCommentedObject;
                if (sqlCommentedObject != null)
                {
                    commentedObjects.Add(sqlCommentedObject);
                }
            }

            RefactorThreadHelper threadHelper =
                new RefactorThreadHelper(helper, commentedObjects,
                helper.ProcessObject,
                UseMultiCPU);
            threadHelper.Start();

            // UseBlankDelimiter is forced on while the secondary table, data transfer, column
            // removal and foreign key are produced, then restored. The workers started above may
            // still be running during this window.
            bool useBlankDelimiter = primaryTable.Formater.Options.UseBlankDelimiter;

            primaryTable.Formater.Options.UseBlankDelimiter = true;
            helper.CreateSecondaryTable();
            helper.AddTransferDataScript();

            helper.RemoveMovedColumns();
            helper.CreateForeignKey();

            primaryTable.Formater.Options.UseBlankDelimiter = useBlankDelimiter;

            threadHelper.WaitFinishRefactors();

            m_warnings.AddRange(helper.RefactorMessages);

            StringBuilder result = new StringBuilder();

            // Scripts to run before and after the structure change are stored for the catalog's
            // start and end callbacks.
            m_startAdditionalScripts = helper.DataManipulationItemsToStart;
            m_endAdditionalScripts = helper.DataManipulationItemsToEnd;

            // Objects the helper dropped, plus the primary table, form the master set of the diff.
            List<SqlObject> objects = new List<SqlObject>(helper.DroppedObjects) { primaryTable };
            string script = GenerateChangeTableFinalScript(objects.ToArray(), helper);
            result.Append(script);

            return RefactorPostProcess(result.ToString());
        }

        /// <summary>
        /// Unloads the parser and grammar
        /// </summary>
        public static void UnloadParser()
        {
            // Static: the grammar is released for every instance, followed by a forced garbage
            // collection.
            GrammarLoader.UnloadGrammar();
            GC.Collect();
        }

        internal delegate void AddWarningDelegate(string warning, SqlObject sqlObject);

        /// <summary>
        /// Signature of ProcessError. A handler that does not throw lets an operation return null
        /// or an empty string after reporting.
        /// </summary>
        public delegate void ProcessRefactoringError(string errorMessage);

        private delegate void ProcessStatementResultsDelegate(List<StatementResult> statementResults);

        /// <summary>
        /// The third argument is the number of warnings before this one is added.
        /// </summary>
        internal void AddWarning(string warning, SqlObject sqlObject)
        {
            m_warnings.Add(new Warning(warning, sqlObject, Warnings.Count));
        }

        internal void AddWarning(Diff.Engine.Comments.Warning warning)
        {
            m_warnings.Add(new Warning(warning));
        }

        /// <summary>
        /// Invoked by the structure catalog through AddModificationScript, after
        /// SynchronizeWithDependencies has set m_formatProvider.
        /// </summary>
        private string AddAdditionalScriptsToEnd()
        {
            string script = string.Empty;

            if (m_endAdditionalScripts != null)
            {
                // An empty generated script returns early and leaves m_endAdditionalScripts set.
                // Otherwise the list is consumed and set to null, so a second call returns an
                // empty string.
                string result = StringHelper.GenerateRefactorScripts(
                    m_formatProvider, m_endAdditionalScripts);

                if (string.IsNullOrEmpty(result))
                {
                    return script;
                }

                // The SET block precedes the data scripts. Its last line ends with the provider's
                // Delimiter instead of Cr.
                StringBuilder scriptBlock = new StringBuilder();
                scriptBlock.AppendFormat("SET ANSI_NULLS ON{0}", m_formatProvider.Cr);
                scriptBlock.AppendFormat("SET QUOTED_IDENTIFIER ON{0}", m_formatProvider.Cr);
                scriptBlock.AppendFormat("SET ANSI_PADDING ON{0}", m_formatProvider.Delimiter);
                script = string.Format(CultureInfo.InvariantCulture,
                    "{0}{1}", scriptBlock, result);
                // Trailing script summaries count up from 0. SynchronizeWithDependencies then
                // appends them after the sorted diff summaries, in this order.
                long order = 0;

                foreach (Refactors.ChangeTableStructure.ScriptItem item in m_endAdditionalScripts)
                {
                    Summary summary = new Summary(item.Summary) { TopOrder = order++ };
                    m_summaries.Add(summary);
                }

                m_endAdditionalScripts = null;
            }

            return script;
        }

        /// <summary>
        /// Invoked through AddModificationScriptOnStart and built like AddAdditionalScriptsToEnd,
        /// except for the negative summary order.
        /// </summary>
        private string AddAdditionalScriptsToStart()
        {
            string script = string.Empty;

            if (m_startAdditionalScripts != null)
            {
                string result = StringHelper.GenerateRefactorScripts(
                    m_formatProvider, m_startAdditionalScripts);

                if (string.IsNullOrEmpty(result))
                {
                    return script;
                }

                StringBuilder scriptBlock = new StringBuilder();
                scriptBlock.AppendFormat("SET ANSI_NULLS ON{0}", m_formatProvider.Cr);
                scriptBlock.AppendFormat("SET QUOTED_IDENTIFIER ON{0}", m_formatProvider.Cr);
                scriptBlock.AppendFormat("SET ANSI_PADDING ON{0}", m_formatProvider.Delimiter);
                script = string.Format(CultureInfo.InvariantCulture,
                    "{0}{1}", scriptBlock, result);
                // Counting from long.MinValue keeps every TopOrder negative, so
                // SynchronizeWithDependencies inserts these summaries at the top. Example: three
                // items get MinValue, MinValue + 1 and MinValue + 2 and become the first three
                // summaries in that order.
                long order = long.MinValue;

                foreach (Refactors.ChangeTableStructure.ScriptItem item in m_startAdditionalScripts)
                {
                    Summary summary = new Summary(item.Summary) { TopOrder = order++ };
                    m_summaries.Add(summary);
                }

                m_startAdditionalScripts = null;
            }

            return script;
        }

        private bool CheckAddSurrogateKeyColumns(
           SqlTable table,
           List<SqlColumn> naturalColumns,
           string keyColumnName)
        {
            // An empty natural column list is an error. keyColumnName must be non-null, since its
            // Length is read next.
            if (naturalColumns.Count <= 0)
            {
                InternalProcessError(Resource.NO_NATURAL_COLUMNS_SPECIFIED);

                return false;
            }

            if (keyColumnName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.COLUMN_NAME_IS_TOO_LONG,
                    keyColumnName);

                return false;
            }

            // The natural columns must pass AreNaturalColumns against the live metadata; a failure
            // is reported with the not-unique message.
            if (!AddSurrogateKeyHelper.AreNaturalColumns(table, naturalColumns, m_metadataHelper))
            {
                InternalProcessError(Resource.ERRORADDSURROGATENOTUNIQUECOLUMNS);
                return false;
            }

            return true;
        }

        private bool CheckConditionsForSplitTable(SplitTableHelper helper,
            SqlTable primaryTable, SecondaryTable secondaryTable)
        {
            // Each failure reports through InternalProcessError and returns false; warnings added
            // by earlier iterations stay recorded.
            if (secondaryTable.TableName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG,
                    secondaryTable.TableName);

                return false;
            }

            if (secondaryTable.SchemaName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG,
                    secondaryTable.SchemaName);

                return false;
            }

            ObjectName name = new ObjectName
            {
                Name = secondaryTable.TableName,
                SchemaName = secondaryTable.SchemaName
            };

            // The secondary table's schema-qualified name must not match any existing object of
            // any type.
            if (m_metadataHelper.FindObject(name, SqlTypes.Object) != null)
            {
                InternalProcessError(Resource.OBJECTALREADYEXIST, name.ToString());

                return false;
            }

            SqlObject schemaObject = null;

            // On SQL2000 without AlwaysCreate2005Objects, the schema part must name an existing
            // user; otherwise it must name an existing schema. Both lookups use EqualsString.
            if (m_metadataHelper.ServerVersion == ServerVersion.SQL2000 &&
                !m_metadataHelper.Scripting.FormatProvider.Options.AlwaysCreate2005Objects)
            {
                foreach (SqlUser user in m_metadataHelper.Scripting.Users)
                {
                    if (m_metadataHelper.EqualsString(user.Name, name.SchemaName))
                    {
                        schemaObject = user;
                        break;
                    }
                }

                if (schemaObject == null)
                {
                    InternalProcessError(Resource.RENAMEOBJECTUSERNOTEXIST, name.Name, name.SchemaName);

                    return false;
                }
            }
            else
            {
                foreach (Sql2005Schema schema in m_metadataHelper.Scripting.Schemas)
                {
                    if (m_metadataHelper.EqualsString(schema.Name, name.SchemaName))
                    {
                        schemaObject = schema;
                        break;
                    }
                }

                if (schemaObject == null)
                {
                    InternalProcessError(Resource.RENAMEOBJECTSCHEMANOTEXIST, name.Name, name.SchemaName);

                    return false;
                }
            }

            // originColumns ends as the columns staying in the primary table, that is all columns
            // minus moved ones. splitedColumns holds every column listed for the secondary table,
            // moved or copied. Both lists use exact string matching.
            List<string> originColumns = new List<string>();

            bool isPrimaryTableHaveComputedColumns = false;

            foreach (SqlColumn column in primaryTable.Columns)
            {
                originColumns.Add(column.Name);

                if (column.IsComputed)
                {
                    isPrimaryTableHaveComputedColumns = true;
                }
            }

            List<string> splitedColumns = new List<string>();
            bool isFindColumnsToCopy = false;

            // Per column: a moved primary-key column, a copied non-persisted computed column and
            // any timestamp column are errors. A type the helper cannot compare is an error when
            // copied and a warning before SQL2005 when moved. Copying a nullable column adds a
            // warning.
            foreach (SplitColumnItem splitColumn in secondaryTable.Columns)
            {
                splitedColumns.Add(splitColumn.Column.Name);

                if (!splitColumn.IsCopy)
                {
                    originColumns.Remove(splitColumn.Column.Name);

                    if (splitColumn.Column.InPrimaryKey)
                    {
                        InternalProcessError(SplitTableMessages.ERROR_COLUMN_IN_PRIMARY_KEY,
                            StringHelper.QuoteString(splitColumn.Column.Name, StringHelper.QuoteType.SquareBracket));

                        return false;
                    }
                }
                else
                {
                    isFindColumnsToCopy = true;
                }

                if (splitColumn.IsCopy && splitColumn.Column.IsComputed)
                {
                    Sql2005Column sql2005Column = splitColumn.Column as Sql2005Column;
                    if (sql2005Column != null && !sql2005Column.IsPersisted)
                    {
                        InternalProcessError(SplitTableMessages.ERROR_COPY_COMPUTED_COLUMN,
                            splitColumn.Column.Name);

                        return false;
                    }
                }

                if (m_metadataHelper.EqualsString(splitColumn.Column.NativeTypeName, "timestamp"))
                {
                    InternalProcessError(SplitTableMessages.ERROR_COPY_MOVE_TIMESTAMP_COLUMN,
                        splitColumn.Column.Name);

                    return false;
                }

                if (!helper.IsComparableType(splitColumn.Column.NativeTypeName))
                {
                    if (splitColumn.IsCopy)
                    {
                        InternalProcessError(SplitTableMessages.ERROR_COULD_NOT_COPY_COLUMN,
                            splitColumn.Column.Name, splitColumn.Column.NativeTypeName);

                        return false;
                    }
                    else
                    {
                        if (m_metadataHelper.ServerVersion < ServerVersion.SQL2005)
                        {
                            AddWarning(string.Format(CultureInfo.InvariantCulture,
                                SplitTableMessages.WARNING_MOVE_COLUMN_NOT_UNIQUE_DATA,
                                splitColumn.Column.Name, splitColumn.Column.NativeTypeName), primaryTable);
                        }
                    }
                }

                if (splitColumn.Column.IsNullable && splitColumn.IsCopy)
                {
                    AddWarning(string.Format(CultureInfo.InvariantCulture,
                        SplitTableMessages.WARNING_COPY_NULL_ABLE_COLUMN,
                        splitColumn.Column.Name, splitColumn.Column.NativeTypeName), primaryTable);
                }
            }

            // At least one listed column must be copied rather than moved.
            if (!isFindColumnsToCopy)
            {
                InternalProcessError(SplitTableMessages.ERROR_MUST_COPY_LEAST_ONE_COLUMN);

                return false;
            }

            // Computed columns must keep all their inputs on the same side. Example: with C
            // computed from A and B, moving B while C stays fails naming C and B. Copying C fails
            // as well when A is not listed for the secondary table.
            if (isPrimaryTableHaveComputedColumns)
            {
                foreach (KeyValuePair<string, List<string>> computedColumn in helper.GetColumnDependecyOfComputedColumn(primaryTable))
                {
                    if (originColumns.Contains(computedColumn.Key))
                    {
                        foreach (string columnName in computedColumn.Value)
                        {
                            if (!originColumns.Contains(columnName))
                            {
                                InternalProcessError(SplitTableMessages.ERROR_COMPUTED_COLUMN_DEPENDENCY,
                                    computedColumn.Key, columnName);

                                return false;
                            }
                        }
                    }

                    if (splitedColumns.Contains(computedColumn.Key))
                    {
                        foreach (string columnName in computedColumn.Value)
                        {
                            if (!splitedColumns.Contains(columnName))
                            {
                                InternalProcessError(SplitTableMessages.ERROR_COMPUTED_COLUMN_DEPENDENCY,
                                    computedColumn.Key, columnName);

                                return false;
                            }
                        }
                    }
                }
            }

            // No full-text index column may be moved or copied. A column of the full-text index's
            // unique index may be copied but not moved.
            if (primaryTable.FulltextIndex != null)
            {
                foreach (IColumn column in primaryTable.FulltextIndex.Columns)
                {
                    string columnName = column.Name;
                    SplitColumnItem splitColumn = secondaryTable.FindColumnByName(columnName,
                        m_metadataHelper.Description.IsCaseInsensitive);
                    if (splitColumn != null)
                    {
                       InternalProcessError(SplitTableMessages.ERROR_COPY_MOVE_FULLTEXT_INDEX_COLUMN,
                            columnName);

                        return false;
                    }
                }

                foreach (IColumn column in primaryTable.FulltextIndex.UniqueIndex.Columns)
                {
                    string columnName = column.Name;
                    SplitColumnItem splitColumn = secondaryTable.FindColumnByName(columnName,
                        m_metadataHelper.Description.IsCaseInsensitive);
                    if (splitColumn != null && !splitColumn.IsCopy)
                    {
                        InternalProcessError(SplitTableMessages.ERROR_MOVE_FULLTEXT_INDEX_UNIQUE_INDEX_COLUMN,
                            columnName);

                        return false;
                    }
                }
            }

            Sql2005Table sql2005Table = primaryTable as Sql2005Table;

            if (sql2005Table != null)
            {
                // A copied XML index column reports an error and stops validation. A moved one
                // only adds a warning.
                foreach (Sql2005XmlIndex index in sql2005Table.XmlIndexes)
                {
                    SplitColumnItem indexColumn = secondaryTable.FindColumnByName(index.ColumnName,
                        m_metadataHelper.Description.IsCaseInsensitive);
                    if (indexColumn != null)
                    {
                        string columnName = StringHelper.QuoteString(
                            index.ColumnName, StringHelper.QuoteType.SquareBracket);

                        if (indexColumn.IsCopy)
                        {
                            InternalProcessError(SplitTableMessages.ERROR_XML_INDEX_COLUMN_COPY,
                                columnName);

                            return false;
                        }
                        else
                        {
                            string warning = string.Format(CultureInfo.InvariantCulture,
                            SplitTableMessages.WARNING_XML_INDEX_COLUMN_MOVE, columnName);
                            AddWarning(warning, primaryTable);
                        }
                    }
                }
            }

            // File tables cannot be split at all.
            Sql2012Table sql2012Table = primaryTable as Sql2012Table;

            if (sql2012Table != null && sql2012Table.IsFileTable)
            {
                InternalProcessError(SplitTableMessages.ERROR_FILE_TABLE);

                return false;
            }

            // At most one warning is added, triggered by the first copied identity or computed
            // column.
            foreach (SplitColumnItem column in secondaryTable.Columns)
            {
                if (column.IsCopy)
                {
                    if (column.Column.IsIdentity || column.Column.IsComputed)
                    {
                        AddWarning(SplitTableMessages.WARNING_DISABLE_INSERT_STATEMENT_PROCESSING, primaryTable);
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the metadata a refactor sees at one token: script objects visible at its
        /// location, resolved against the database GetUseDatabase reports there.
        /// </summary>
        private CombinedMetadataHelper CreateCombinedHelper(Token token)
        {
            // A token without a location gets an empty combined helper.
            ParserLocation location = ParsedTreeHelper.GetBeginLocation(token);
            if (location == null)
            {
                return new CombinedMetadataHelper();
            }

            HighlightLocation logicalLocation = new HighlightLocation(location);
            string dbName = m_scriptObjectsHandler.GetUseDatabase(logicalLocation);

            MetadataHelper dbMetadataHelper = null;
            // With no USE database, the main metadata is used. A named database is fetched through
            // GetScripterHandler, with an empty Scripting when the handler returns null. Without a
            // handler, dbMetadataHelper stays null and is passed on as such.
            if (string.IsNullOrEmpty(dbName))
            {
                dbMetadataHelper = m_metadataHelper;
            }
            else if (GetScripterHandler != null)
            {
                Scripting metadata = GetScripterHandler(m_metadataHelper.Scripting.Description.ServerName, dbName);
                dbMetadataHelper = new MetadataHelper(metadata ?? new Scripting());
            }

            RefactoringMetadataProvider metadataProvider =
                new RefactoringMetadataProvider(GetScripterHandler, m_scriptObjectsHandler.GetVariables);

            ScriptObjectMetadataHelper scriptObjectHelper = m_scriptObjectsHandler.GetMetadataHelper(
                logicalLocation,
                m_metadataHelper.Description,
                metadataProvider,
                dbMetadataHelper);
            // Syntax highlighter metadata is initialized for the same database before the combined
            // helper is assembled.
            SyntaxHighlighter.InitializeDatabaseMetadata(scriptObjectHelper,
                m_metadataHelper.Description, dbMetadataHelper,
                metadataProvider,
                dbName);

            CombinedMetadataHelper combinedMetadataHelper = new CombinedMetadataHelper();
            combinedMetadataHelper.AddMetadataHelper(scriptObjectHelper);

            // Table variables visible at the location add a second helper when one is returned.
            ScriptObjectMetadataHelper tableVariableMetadataHelper = GoBlockChangesTracker.GetTableVariableMetadata(
                m_scriptObjectsHandler.GetVariables(logicalLocation), combinedMetadataHelper);

            if (tableVariableMetadataHelper != null)
            {
                combinedMetadataHelper.AddMetadataHelper(tableVariableMetadataHelper);
            }

            return combinedMetadataHelper;
        }

        /// <summary>
        /// Project for FormatObjects: drop-and-create instead of ALTER, comments and PRINT
        /// statements suppressed, nothing reloaded into the scripters, and direction true mapped to
        /// backward synchronization.
        /// </summary>
        private static CoreProject CreateDiffProject(Scripting scripter1,
            Scripting scripter2, bool direction)
        {
            CoreProject structureProject = CoreProject.NewProject();
            structureProject.Options.UseDropCreateInsteadOfAlter = true;
            structureProject.Options.IgnorePermissions = false;
            structureProject.Options.ReloadObjectsToScripter = false;
            structureProject.Options.CompareObjectsOwnedBy = FilteringOwners.CurrentUsersObjects;
            structureProject.Options.SuppressScriptHeader = true;
            structureProject.Options.IgnoreReformattingObjectNames = true;
            structureProject.Options.AddOwnerCommentForParser = false;
            structureProject.Options.AddWithEncryption = false;
            structureProject.Options.CheckForExistence = false;
            structureProject.Options.CheckObjectBeforeCreate = false;
            structureProject.Options.CheckObjectBeforeDrop = false;
            structureProject.Options.IgnoreANSIOptions = false;
            structureProject.Options.IgnoreBoundDefaults = false;
            structureProject.Options.IgnoreBoundRules = false;
            structureProject.Options.IgnoreChecks = false;
            structureProject.Options.IgnoreCollations = false;
            structureProject.Options.IgnoreColumnOrders = false;
            structureProject.Options.IgnoreConstraintNames = false;
            structureProject.Options.IgnoreDefaults = false;
            structureProject.Options.IgnoreEnabledState = true;
            structureProject.Options.IgnoreExtendedProperties = false;
            structureProject.Options.IgnoreFileGroups = false;
            structureProject.Options.IgnoreFillfactor = false;
            structureProject.Options.IgnoreForeignKeys = false;
            structureProject.Options.IgnoreForeignKeysActions = false;
            structureProject.Options.IgnoreFullTextIndexes = false;
            structureProject.Options.IgnoreIdentity = false;
            structureProject.Options.IgnoreIdentitySeedAndIncrement = false;
            structureProject.Options.IgnoreIndexes = false;
            structureProject.Options.IgnoreIndexesName = false;
            structureProject.Options.IgnoreIndexFilter = false;
            structureProject.Options.IgnoreIndexLock = false;
            structureProject.Options.IgnoreIndexSortOrder = false;
            structureProject.Options.IgnoreIndexSpatial = false;
            structureProject.Options.IgnoreNotForReplication = false;
            structureProject.Options.IgnorePermissions = false;
            structureProject.Options.IgnorePrimaryKeys = false;
            structureProject.Options.IgnoreReplicationTriggers = false;
            structureProject.Options.IgnoreSecondaryAttributes = false;
            structureProject.Options.IgnoreSpace = false;
            structureProject.Options.IgnoreStatistics = false;
            structureProject.Options.IgnoreUniques = false;
            structureProject.Options.IgnoreUserDefinedDataTypes = false;
            structureProject.Options.IgnoreWithNoCheck = false;
            structureProject.Options.IncludeDependentObjects = true;
            structureProject.Options.IncludeError = true;
            structureProject.Options.LoadCLRObjects = true;
            structureProject.Options.Backup = false;
            structureProject.Options.SuppressComments = true;
            structureProject.Options.SuppressPrintStatements = true;
            structureProject.Options.SuppressScriptHeader = true;
            structureProject.Options.StructureSynchronization.ScriptUseForDatabase = false;
            structureProject.Options.IncludeDependentObjects = true;

            structureProject.Database1.Catalog = scripter1;
            structureProject.Database2.Catalog = scripter2;
            structureProject.ComparisonDirection = direction
                                                       ? ComparisonDirection.BackwardSynchronization
                                                       : ComparisonDirection.ForwardSynchronization;
            return structureProject;
        }

        /// <summary>
        /// Factory handed to ThreadHelper that pairs a statement's number with its parse tree root.
        /// </summary>
        private static StatementTask CreateStatementTask(int statementCount, NonterminalToken statementRoot)
        {
            return new StatementTask(statementCount, statementRoot);
        }

        private void DetectParameterType(SqlObject obj, Parameter parameter)
        {
            if (parameter.DataType == Parameter.ParameterDataType.Other &&
                !string.IsNullOrEmpty(parameter.ParameterType))
            {
                SqlDataType dataType = null;
                try
                {
                    dataType = SqlDataType.GetSqlDataType(parameter.ParameterType);
                }
                catch (InvalidArgumentException)
                {
                }

                if (dataType != null)
                {
                    ISql2005SchemaScopedObject boundScopedObj = obj as ISql2005SchemaScopedObject;

                    if (boundScopedObj != null)
                    {
                        dataType.DefaultSchemaName = boundScopedObj.SchemaName;
                    }

                    TypesValidationHelper.IsDataTypeExist(dataType, m_metadataHelper, parameter);
                }
            }
        }

        /// <summary>
        /// Linear search with Equals. A null obj is never found, so catalog entries without an
        /// object on the tested side are never selected through it.
        /// </summary>
        private static bool ExistSqlObject(IEnumerable<ISqlObject> objects, ISqlObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            foreach (ISqlObject temp in objects)
            {
                if (temp.Equals(obj))
                {
                    return true;
                }
            }

            return false;
        }

        private string GenerateChangeTableFinalScript(ISqlObject sourceObj,
            RefactorTextObjectHelper helper)
        {
            return GenerateChangeTableFinalScript(new ISqlObject[] {sourceObj}, helper);
        }

        private string GenerateChangeTableFinalScript(ICollection<ISqlObject> sourceObjects,
            RefactorTextObjectHelper helper)
        {
            return SynchronizeWithDependencies(sourceObjects, helper);
        }

        private string GenerateRenameFinalScript(ISqlObject sourceObj,
            RefactorTextObjectHelper helper)
        {
            return SynchronizeWithDependencies(new ISqlObject[] {sourceObj}, helper);
        }

        /// <summary>
        /// The dictionary keys are the master objects, and the whole dictionary drives the explicit
        /// old-to-new pairing in SynchronizeWithDependencies.
        /// </summary>
        private string GenerateRenameFinalScript(RefactorTextObjectHelper helper,
            Dictionary<ISqlObject, ISqlObject> dictionary)
        {
            return SynchronizeWithDependencies(dictionary.Keys, helper, dictionary);
        }

        /// <summary>
        /// One caption per line after a Summaries: heading, followed by a blank line.
        /// </summary>
        private string GenerateSummariesInfo()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Summaries:");

            foreach (Summary summary in m_summaries)
            {
                sb.AppendLine(summary.Caption);
            }
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// The project is created before the empty check, so an empty list still assigns both
        /// catalogs but returns an empty string.
        /// </summary>
        private string GenerateSyncScrypt(List<DiffObject> diffObjects,
            Scripting scripter1, Scripting scripter2, bool direction)
        {
            CoreProject structureProject = CreateDiffProject(scripter1, scripter2, direction);

            if (diffObjects.Count < 1)
            {
                return string.Empty;
            }

            // Both scriptings temporarily share the project's options and summaries; the finally
            // block restores only the options.
            IScriptingOptions oldOptsL = scripter1.FormatProvider.Options;
            IScriptingOptions oldOptsR = scripter2.FormatProvider.Options;

            try
            {
                scripter1.FormatProvider.Options = scripter2.FormatProvider.Options = structureProject.Options;
                scripter1.FormatProvider.Summaries = scripter2.FormatProvider.Summaries = structureProject.Summaries;

                // Every object class is enabled for loading before the catalog is reloaded and
                // compared.
                foreach (SqlObjClass objClass in Enum.GetValues(typeof (SqlObjClass)))
                {
                    structureProject.Options.Load[objClass] = true;
                }

                ((IMatchedObjectsCollection)structureProject.Catalog).Reload();
                ((IMatchedObjectsCollection)structureProject.Catalog).Compare();

                // An entry is selected only when a marked DiffObject has the same master and
                // target objects by reference on both sides.
                foreach (CatalogObject cl in structureProject.Catalog.Objects)
                {
                    foreach (DiffObject dObj in diffObjects)
                    {
                        if(!dObj.Marked)
                        {
                            continue;
                        }

                        if (cl.SqlObjectCore1 == dObj.MasterObject &&
                            cl.SqlObjectCore2 == dObj.TargetObject)
                        {
                            cl.CheckedForSynchronize = true;
                        }
                    }
                }

                string nextScript = string.Empty;

                structureProject.Catalog.Synchronize(out nextScript);

                // Diff summaries and warnings are appended to this instance's collections, and the
                // summaries are then sorted.
                foreach (Diff.Engine.Comments.Summary summary in structureProject.Summaries)
                {
                    m_summaries.Add(new Summary(summary));
                }

                m_summaries.Sort();

                foreach (Diff.Engine.Comments.Warning warning in structureProject.Warnings)
                {
                    m_warnings.Add(new Warning(warning));
                }

                return nextScript;
            }
            finally
            {
                scripter1.FormatProvider.Options = oldOptsL;
                scripter2.FormatProvider.Options = oldOptsR;
            }
        }

        private string GenerateWarnings()
        {
           // Returns the literal text No warnings when the list is empty. Otherwise each warning
           // gets a severity prefix, severities other than High, Medium and Low are skipped by the
           // loop's continue, and an empty description adds no line.
           if (m_warnings.Count == 0)
           {
               return "No warnings";
           }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Warnings:");

            foreach (Warning warning in m_warnings)
            {
                string prefix;

                switch (warning.Severity)
                {
                    case Warning.MessageSeverity.High:
                        {
                            prefix = "High: ";

                            break;
                        }
                    case Warning.MessageSeverity.Medium:
                        {
                            prefix = "Medium: ";

                            break;
                        }
                    case Warning.MessageSeverity.Low:
                        {
                            prefix = "Low: ";

                            break;
                        }
                    default:
                        {
                            continue;
                        }
                }

                if (!string.IsNullOrEmpty(warning.Description))
                {
                    sb.AppendLine(string.Format(CultureInfo.InvariantCulture,
                        "{0}{1}", prefix, warning.Description));
                }
            }

            return sb.ToString();
        }

        private string GetSummariesInfoAsComment(bool onlyWarnings = false)
       {
           // Without the Comments flag in OutputOptions, no header is produced. Otherwise the
           // warnings block alone, or summaries followed by warnings, is wrapped as a SQL comment
           // and followed by a newline.
           if ((OutputOptions & RefactorOutputOptions.Comments) <= 0)
           {
               return string.Empty;
           }

            string message = onlyWarnings ? GenerateWarnings() : string.Format(CultureInfo.InvariantCulture,
                "{0}{1}", GenerateSummariesInfo(), GenerateWarnings());

            return string.Format(CultureInfo.InvariantCulture,
                "{0}{1}", StringHelper.WrapMessageInComment(message), Environment.NewLine);
        }

        /// <summary>
        /// Per-run setup. Only in single-thread mode is the statement handler attached, and
        /// RunRefactoring detaches it afterwards. The background error list, global context and
        /// script objects handler are replaced so nothing carries over between runs.
        /// </summary>
        private void Initialize(bool inUseMultiCpu, StatementActionHandler statementActionHandler)
        {
            InitializeParser();

            if (!inUseMultiCpu)
            {
                m_parser.StatementAction += statementActionHandler;
            }

            m_backgroundErrors = new List<string>();
            m_globalRefactorContext = new GlobalRefactorContext();
            m_scriptObjectsHandler = new ScriptObjectsHandler();
        }

        private void InitializeScriptObjectsLoaders()
        {
            // Rebuilds the loader list from scratch. One TableViewLoader and one RegionLoader
            // instance are each shared by several keys, while SelectIntoLoader gets a separate
            // instance per key.
            m_loaders.Clear();

            var tableViewLoader = new TableViewLoader(m_logger);
            int[] tableAndViewOptions =
            {
                2002, 1739, 2005, 1743, 2153
            };

            foreach (int id in tableAndViewOptions)
            {
                m_loaders.Add(new RefactorEntry(id, tableViewLoader));
            }

            m_loaders.Add(new RefactorEntry(2278,
                new GoBlockLoader(m_logger)));
            m_loaders.Add(new RefactorEntry(2128,
                new DeclareStatementLoader(m_logger)));
            m_loaders.Add(new RefactorEntry(2270,
                new ReturnsDeclarationLoader(m_logger)));
            m_loaders.Add(new RefactorEntry(2568,
                new SelectIntoLoader(m_logger)));
            m_loaders.Add(new RefactorEntry(2741,
                new SelectIntoLoader(m_logger)));

            RegionLoader regionLoader = new RegionLoader(m_logger);
            int[] regionOptions =
            {
                1974, 1704,
                1957, 1695,
                1940, 1942,
                1963, 1680,
                1681, 1699
            };

            foreach (int id in regionOptions)
            {
                m_loaders.Add(new RefactorEntry(id, regionLoader));
            }

            m_loaders.Add(new RefactorEntry(2720,
                new UseLoader(m_logger)));

            // In single-thread mode the loaders run inside the refactor pass, so they are appended
            // to whatever m_refactors holds. With UseMultiCPU they stay separate and run through
            // LoadScriptObjects.
            if (!UseMultiCPU)
            {
                m_refactors.AddRange(m_loaders);
            }
        }

        /// <summary>
        /// Pre-order walk: loaders for a node run before its children, all sharing one context. An
        /// empty nonterminal ends its branch, and recursion depth equals the depth of the parse
        /// tree.
        /// </summary>
        private void InternalLoading(Token token, RefactorContext localContext)
        {
            m_loaders.RunRefactors(token, localContext, m_globalRefactorContext);

            if (token.IsNonterminal)
            {
                if (token.AsNonterminal.Empty)
                {
                    return;
                }

                for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
                {
                    InternalLoading(token.AsNonterminal.Tokens[i], localContext);
                }
            }
        }

        /// <summary>
        /// Formats with the invariant culture. When ProcessError is null the message is dropped,
        /// and the caller just returns its failure value.
        /// </summary>
        private void InternalProcessError(string format, params object[] args)
        {
            ProcessError?.Invoke(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        /// <summary>
        /// Passes the message unformatted, so braces in it are not treated as placeholders.
        /// </summary>
        private void InternalProcessError(string errorMessage)
        {
            ProcessError?.Invoke(errorMessage);
        }

        /// <summary>
        /// Same pre-order walk as InternalLoading, but each node goes through RunRefactors with its
        /// combined metadata.
        /// </summary>
        private void InternalRefactor(Token token, RefactorContext localContext)
        {
            RunRefactors(token, localContext);

            if (token.IsNonterminal)
            {
                if (token.AsNonterminal.Empty)
                {
                    return;
                }

                for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
                {
                    InternalRefactor(token.AsNonterminal.Tokens[i], localContext);
                }
            }
        }

        private bool IsAddSurrogateKeyValid(
              SqlTable table,
              List<SqlColumn> naturalColumns,
              string keyColumnName)
        {
            if (table.IsSystemObject)
            {
                InternalProcessError(Resource.ADDSURROGATESYSTEMTABLE);

                return false;
            }

            Sql2012Table sql2012Table = table as Sql2012Table;

            if (sql2012Table != null && sql2012Table.IsFileTable)
            {
                InternalProcessError(Resource.ERROR_FILE_TABLE);
                return false;
            }

            return CheckAddSurrogateKeyColumns(table, naturalColumns, keyColumnName);
        }

        /// <summary>
        /// True only for the new table of a CreateAssociativeTableHelper, compared by reference.
        /// SynchronizeWithDependencies uses it to keep that table out of Dependencies.
        /// </summary>
        private static bool IsAssociativeTable(RefactorTextObjectHelper helper,
            SqlObject obj)
        {
            CreateAssociativeTableHelper assocTabelHelper = helper as CreateAssociativeTableHelper;
            return assocTabelHelper != null ? ReferenceEquals(assocTabelHelper.NewTable, obj) : false;
        }

        private static bool IsParserWarning(Warning warning)
        {
            return warning is ParserWarning;
        }

        /// <summary>
        /// Worker-side loader pass for one statement. It uses the main metadata helper rather than
        /// the per-token combined helper built by RunRefactors, and is skipped when no loaders are
        /// registered.
        /// </summary>
        private void LoadScriptObjects(StatementTask task)
        {
            if (!m_loaders.IsEmpty)
            {
                RefactorContext localContext = new RefactorContext(m_scriptObjectsHandler)
                {
                    StatementNumber = task.Index,
                    MetadataHelper = m_metadataHelper
                };
                InternalLoading(task.Root, localContext);
            }
        }

        private void Log(string message)
        {
            m_progressInfo?.SetText(message);
        }

        /// <summary>
        /// Converts parser locations to highlighting locations. m_parserErrors must be non-null
        /// while this callback is attached.
        /// </summary>
        private void OnParserErrorAction(ParserState action,
            LRState currentState, ParserLocation beginLocation,
            ParserLocation endLocation, string errorMessage)
        {
            SyntaxError error = new SyntaxError(errorMessage,
                new HighlightLocation(beginLocation),
                new HighlightLocation(endLocation));
            m_parserErrors.Add(error);
        }

        /// <summary>
        /// The parser's long progress is narrowed to int for the 0 to 100 range set in
        /// InitializeParser.
        /// </summary>
        private void OnProgressInfoActionHandler(long progress)
        {
            ProgressInfo?.SetTo((int)progress);
        }

        /// <summary>
        /// Default ProcessError: every reported error becomes a RefactoringException, so validation
        /// failures throw to the caller unless another handler is installed.
        /// </summary>
        private static void ProcessErrorDefault(string errorMessage)
        {
            throw new RefactoringException(errorMessage);
        }

        /// <summary>
        /// Any exception from Refactor is wrapped in InternalException and caught by the outer
        /// handler, so a failing statement does not stop the others. The message goes into
        /// m_backgroundErrors under a lock and, when enabled, to the logger.
        /// </summary>
        private StatementResult ProcessRefactorStatementTask(StatementTask task)
        {
            try
            {
                try
                {
                    Refactor(task.Root, task.Index);
                }
                catch (Exception exception)
                {
                    throw new InternalException(exception);
                }
            }
            catch (InternalException exception)
            {
                lock (m_backgroundErrors)
                {
                    m_backgroundErrors.Add(string.Format(CultureInfo.InvariantCulture,
                        "Error in Background formatter [{0}]. Task [{1}]. Statement '{2}' at {3}. Error {4}",
                        Thread.CurrentThread.ManagedThreadId,
                        task.Index, task.Root.LeftmostTerminalNonComment,
                        task.Root.LeftmostTerminalNonComment.Location,
                        exception.InnerException));
                }

                if (m_logger.IsEnabled)
                {
                    m_logger.TraceAlways("Error in Background formatter [{0}]. Task [{1}]. Statement '{2}' at {3}. Error {4}",
                        Thread.CurrentThread.ManagedThreadId,
                        task.Index, task.Root.LeftmostTerminalNonComment,
                        task.Root.LeftmostTerminalNonComment.Location,
                        exception.InnerException);
                }
            }

            // The text is read after Refactor, whether or not it failed, so every statement
            // appears in the output.
            string statementText = task.Root.TextWithGarbage;

            StatementResult result = new StatementResult(task.Index, statementText);
            return result;
        }

        /// <summary>
        /// Appends worker results to the output buffer in list order.
        /// </summary>
        private void ProcessStatementResults(List<StatementResult> statementResults)
        {
            foreach (StatementResult item in statementResults)
            {
                m_refactoredText.Append(item.Text);
            }
        }

        /// <summary>
        /// The single-thread handler calls this without an index, leaving StatementNumber at -1,
        /// while worker tasks pass their own index. One context serves the whole tree of a
        /// statement.
        /// </summary>
        private void Refactor(Token root, int statementIndex = -1)
        {
            if (!m_refactors.IsEmpty)
            {
                RefactorContext localContext = new RefactorContext(m_scriptObjectsHandler)
                {
                    StatementNumber = statementIndex
                };
                InternalRefactor(root, localContext);
            }
        }

        /// <summary>
        /// Prepends a header with summaries and warnings. The overload taking onlyWarnings is used
        /// by text operations.
        /// </summary>
        private string RefactorPostProcess(string resultScript)
        {
            string resultText = string.Format(CultureInfo.InvariantCulture,
                "{0}{1}", GetSummariesInfoAsComment(), resultScript);

            return resultText;
        }

        private string RefactorPostProcess(string resultScript, bool onlyWarnings)
        {
            string resultText = string.Format(CultureInfo.InvariantCulture,
                "{0}{1}", GetSummariesInfoAsComment(onlyWarnings), resultScript);

            return resultText;
        }

        /// <summary>
        /// Clears the previous operation's results. m_summaries is recreated if it is null.
        /// </summary>
        private void RefactorPrepare()
        {
            m_warnings.Clear();
            if (m_summaries != null)
            {
                m_summaries.Clear();
            }
            else
            {
                m_summaries = new List<Summary>();
            }

            m_dependencies.Clear();
        }

        /// <summary>
        /// Uses ProcessStatementResults as the result handler, which appends worker output to
        /// m_refactoredText.
        /// </summary>
        private void RunRefactoring(string text, bool inUseMultiCpu,
            ThreadHelper.ProcessTask processTask,
            StatementActionHandler statementActionHandler,
            ThreadHelper.LoadScriptObjectsHandler loadScriptObjectsTask = null)
        {
            RunRefactoring(text, inUseMultiCpu, processTask, statementActionHandler,
                ProcessStatementResults, loadScriptObjectsTask);
        }

        private void RunRefactoring(string text, bool inUseMultiCpu,
            ThreadHelper.ProcessTask processTask,
            StatementActionHandler statementActionHandler,
            ProcessStatementResultsDelegate processStatementResultsHandler,
            ThreadHelper.LoadScriptObjectsHandler loadScriptObjectsTask = null)
        {
            // Initialize runs outside the try block, so a failure there skips the finally that
            // resets progress and the parser.
            Initialize(inUseMultiCpu, statementActionHandler);
            try
            {
                m_timerHelper.Start();

                ThreadHelper helper = null;
                // The buffer starts at 1.2 times the input length; for example, a 1000-character
                // script gets capacity 1200.
                m_refactoredText = new StringBuilder(text.Length + (text.Length / 5));

                // Worker mode: ThreadHelper splits the parse into statement tasks for processTask,
                // plus the optional loader task, and the global context gets a reference to it.
                if (inUseMultiCpu)
                {
                    helper = new ThreadHelper(
                        m_logger, m_parser, processTask, CreateStatementTask);

                    if (loadScriptObjectsTask != null)
                    {
                        helper.LoadScriptObjectsTask = loadScriptObjectsTask;
                    }

                    m_globalRefactorContext.ThreadHelper = helper;
                }

                // In single-thread mode the statement handler runs for each statement during this
                // call.
                m_parser.Run(text, Tokenizer.DataSource.Text);

                if (inUseMultiCpu)
                {
                    // Finish is called before background errors and worker results are read.
                    helper.Finish();

                    if (m_backgroundErrors.Count > 0)
                    {
                        StringBuilder errorInfo = new StringBuilder();

                        foreach (string error in m_backgroundErrors)
                        {
                            errorInfo.AppendLine(error);
                            m_warnings.Add(new Warning(error, Warning.MessageSeverity.High));
                        }

                        m_logger.TraceAlways("Errors [{0}]:{1}{2}{0}", m_backgroundErrors.Count,
                            Environment.NewLine, errorInfo);
                    }

                    processStatementResultsHandler(helper.StatementResults);
                }
                else
                {
                    // Detaches the handler that Initialize attached, so a later run starts clean.
                    m_parser.StatementAction -= statementActionHandler;
                }

                // Without parse errors, the elapsed time is traced or shown as progress text. With
                // errors, each one becomes a ParserWarning.
                if (m_parser.Errors.Count == 0)
                {
                    string message = string.Format(
                        CultureInfo.InvariantCulture,
                        "Text formatted. Time {0} ms", m_timerHelper.ElapsedTime);

                    if (m_logger.IsEnabled)
                    {
                        m_logger.TraceAlways(message);
                    }
                    else
                    {
                        Log(LoggerHelper.GetFormattedMessage(message));
                    }
                }
                else
                {
                    m_logger.TraceAlways("Errors [{0}]:{1}{2}{0}", m_parser.Errors.Count,
                        Environment.NewLine, m_parser.Errors);

                    foreach (ParserError warning in m_parser.Errors)
                    {
                        m_warnings.Add(new ParserWarning(warning));
                    }
                }
            }
            catch (RefactoringException exception)
            {
                // Only RefactoringException is caught and logged here; any other exception
                // propagates after the finally block.
                m_logger.TraceAlways(exception.Message);
            }
            finally
            {
                // Resets progress and drops the parser even after an exception, so the next run
                // builds a fresh parser through InitializeParser.
                m_progressInfo?.SetTo(0);
                m_parser = null;
            }
        }

        /// <summary>
        /// With no matching refactors, no metadata is built for the token. Otherwise a combined
        /// helper for the token's location replaces the context's MetadataHelper, and each returned
        /// refactor runs in list order.
        /// </summary>
        private void RunRefactors(Token token, RefactorContext localContext)
        {
            List<Refactors.Refactor> actions = m_refactors.GetRefactors(token);

            if (actions.Count <= 0)
            {
                return;
            }

            localContext.MetadataHelper = CreateCombinedHelper(token);

            foreach (Refactors.Refactor refactor in actions)
            {
                refactor.RunFormat(token, localContext, m_globalRefactorContext);
            }
        }

        /// <summary>
        /// Diff options used by SynchronizeWithDependencies: ALTER is allowed instead of
        /// drop-and-create, comments are kept, PRINT statements are suppressed, and encrypted
        /// objects count as different unless the source was decrypted. The case flags set here are
        /// overridden to false by the caller afterwards.
        /// </summary>
        private static void SetDiffOptions(CoreProject structureProject,
              bool wasDecryptObjects, bool ignoreCase)
        {
            // Sets a static CoreProject flag, which applies to every project rather than only this
            // one.
            SelsaRen.Diff.Engine.CoreProject.IsConsoleMode = true;

            structureProject.Options.Backup = false;
            structureProject.Options.ReloadObjectsToScripter = false;
            structureProject.Options.CompareObjectsOwnedBy = FilteringOwners.CurrentUsersObjects;
            structureProject.Options.SuppressScriptHeader = true;
            structureProject.Options.IgnoreReformattingObjectNames = true;
            structureProject.Options.AddOwnerCommentForParser = false;
            structureProject.Options.AddWithEncryption = false;
            structureProject.Options.CheckForExistence = false;
            structureProject.Options.CheckObjectBeforeCreate = false;
            structureProject.Options.CheckObjectBeforeDrop = false;
            structureProject.Options.IgnoreANSIOptions = false;
            structureProject.Options.IgnoreBoundDefaults = false;
            structureProject.Options.IgnoreBoundRules = false;
            structureProject.Options.IgnoreChecks = false;
            structureProject.Options.IgnoreCollations = false;
            structureProject.Options.IgnoreConstraintNames = false;
            structureProject.Options.IgnoreDefaults = false;
            structureProject.Options.IgnoreEnabledState = false;
            structureProject.Options.IgnoreExtendedProperties = false;
            structureProject.Options.IgnoreFileGroups = false;
            structureProject.Options.IgnoreFillfactor = false;
            structureProject.Options.IgnoreForeignKeys = false;
            structureProject.Options.IgnoreForeignKeysActions = false;
            structureProject.Options.IgnoreFullTextIndexes = false;
            structureProject.Options.IgnoreIdentity = false;
            structureProject.Options.IgnoreIdentitySeedAndIncrement = false;
            structureProject.Options.IgnoreIndexes = false;
            structureProject.Options.IgnoreIndexesName = false;
            structureProject.Options.IgnoreIndexFilter = false;
            structureProject.Options.IgnoreIndexLock = false;
            structureProject.Options.IgnoreIndexSortOrder = false;
            structureProject.Options.IgnoreIndexSpatial = false;
            structureProject.Options.IgnoreNotForReplication = false;
            structureProject.Options.IgnorePermissions = false;
            structureProject.Options.IgnorePrimaryKeys = false;
            structureProject.Options.IgnoreReplicationTriggers = false;
            structureProject.Options.IgnoreSecondaryAttributes = false;
            structureProject.Options.IgnoreSpace = false;
            structureProject.Options.IgnoreStatistics = false;
            structureProject.Options.IgnoreUniques = false;
            structureProject.Options.IgnoreUserDefinedDataTypes = false;
            structureProject.Options.IgnoreWithNoCheck = false;
            structureProject.Options.IncludeError = true;
            structureProject.Options.LoadCLRObjects = true;
            structureProject.Options.UseDropCreateInsteadOfAlter = false;
            structureProject.Options.TreatEncryptedObjectsAsDifferent = !wasDecryptObjects;
            structureProject.Options.SuppressComments = false;
            structureProject.Options.IgnoreComments = false;
            structureProject.Options.SuppressPrintStatements = true;
            structureProject.Options.UseBlankDelimiter = false;
            structureProject.Options.UseMultiLineTransactionStatement = false;
            structureProject.Options.UseComplexErrorHandlingBlock = true;
            structureProject.Options.IgnoreCaseInNames = ignoreCase;
            structureProject.Options.IgnoreCase = ignoreCase;
            structureProject.Options.StructureSynchronization.ScriptUseForDatabase = false;
            structureProject.Options.UseComplexErrorHandlingBlock = true;
            structureProject.Options.IgnoreAnsiPadding = false;
        }

        /// <summary>
        /// Single-thread statement callback. It refactors a parsed statement and appends its text;
        /// a statement without a root appends errorStatement unchanged. It returns immediately when
        /// UseMultiCPU is set.
        /// </summary>
        private void StatementActionRefactorHandler(ParserState action,
            ParserLocation location, NonterminalToken statementRoot,
            string errorStatement)
        {
            if (UseMultiCPU)
            {
                return;
            }

            if (statementRoot != null)
            {
                Refactor(statementRoot);
                m_refactoredText.Append(statementRoot.TextWithGarbage);
            }
            else
            {
                m_refactoredText.Append(errorStatement);
            }
        }

        private string SynchronizeWithDependencies(ICollection<ISqlObject> masterObjects,
            RefactorTextObjectHelper helper, Dictionary<ISqlObject, ISqlObject> compareObjects = null)
        {
            // Dependencies always reflect only the latest synchronization.
            m_dependencies.Clear();

            // A compare dictionary switches the source side to a clone of the metadata. Master
            // objects are re-resolved into the clone by Key, and any missing there are dropped.
            bool isContinueCompare = compareObjects != null;
            IScriptingOptions oldOptions = m_metadataHelper.Scripting.FormatProvider.Options;

            Scripting structureScripting1 = isContinueCompare
                ? RefactorHelper.CloneScripting(m_metadataHelper)
                : m_metadataHelper.Scripting;

            if (isContinueCompare)
            {
                List<ISqlObject> newMasterList = new List<ISqlObject>();

                foreach(ISqlObject obj in masterObjects)
                {
                    SqlObject result = structureScripting1.Objects[obj.Key] as SqlObject;

                    if(result != null)
                    {
                        newMasterList.Add(result);
                    }
                }

                masterObjects = newMasterList.AsReadOnly();
            }

            // The target side is the helper's changed scripting, and the helper's processed
            // objects are the added set.
            Scripting structureScripting2 = helper.MetadataHelper.Scripting;
            ICollection<ISqlObject> addedObjects = helper.ProcessedObjects;
            // With nothing added and no masters, there is nothing to synchronize.
            if (addedObjects.Count == 0 && masterObjects.Count == 0)
            {
                return string.Empty;
            }

            // Set here because the start and end script callbacks format with it during
            // Synchronize.
            m_formatProvider = structureScripting1.FormatProvider;
            CoreProject structureProject = CoreProject.NewProject(false);
            CoreProject.UpdateTableDataDelegate diffUpdateTableDataDelegate = null;

            if (helper.MetadataHelper.ServerVersion != ServerVersion.Azure11 ||
                helper.MetadataHelper.ServerVersion != ServerVersion.Azure12)
            {
                diffUpdateTableDataDelegate = helper.DiffUpdateTableDataDelegate;
            }

            // The catalog calls these delegates while synchronizing, inserting the stored data
            // scripts before and after the structure changes.
            StructureCatalog structureCatalog = structureProject.Catalog as StructureCatalog;
            if (structureCatalog != null)
            {
                structureCatalog.AddModificationScriptOnStart = AddAdditionalScriptsToStart;
                structureCatalog.AddModificationScript = AddAdditionalScriptsToEnd;
            }

            // Summaries produced while scripting either side go to the project's collections.
            structureScripting1.FormatProvider.Summaries = structureProject.SourceDatabase.Catalog.FormatProvider.Summaries;
            structureScripting2.FormatProvider.Summaries = structureProject.DestinationDatabase.Catalog.FormatProvider.Summaries;

            if (helper.MetadataHelper.ServerVersion != ServerVersion.Azure11 ||
                helper.MetadataHelper.ServerVersion != ServerVersion.Azure12)
            {
                if (diffUpdateTableDataDelegate != null)
                {
                    structureProject.OnUpdateTableData += diffUpdateTableDataDelegate;
                }
            }

            // The case flags set by SetDiffOptions are forced off below, so names are compared
            // case-sensitively.
            bool wasDecryptObjects = RefactorHelper.WasDecryptObjects(structureScripting1);
            SetDiffOptions(structureProject, wasDecryptObjects, structureScripting1.Description.IsCaseInsensitive);

            // Script compatibility and assembly settings come from the source side. Both
            // scriptings then share the project options with the AlterIfPossible script type, and
            // the original options of m_metadataHelper's scripting are restored near the end.
            structureProject.Options.RequiredScriptCompatibility = structureScripting1.FormatProvider.Options.RequiredScriptCompatibility;
            structureProject.Options.ScriptCompatibility = structureScripting1.FormatProvider.Options.ScriptCompatibility;
            structureProject.Options.ScriptAssemblyFiles = structureScripting1.FormatProvider.Options.ScriptAssemblyFiles;
            structureProject.Options.IgnoreCase = false;
            structureProject.Options.IgnoreCaseInNames = false;
            structureScripting1.FormatProvider.Options = structureProject.Options;
            structureScripting2.FormatProvider.Options = structureProject.Options;
            structureScripting1.FormatProvider.Options.ScriptType = ObjectScriptType.AlterIfPossible;
            structureScripting2.FormatProvider.Options.ScriptType = ObjectScriptType.AlterIfPossible;

            foreach (SqlObjClass objType in Enum.GetValues(typeof (SqlObjClass)))
            {
                structureProject.Options.Load[objType] = true;
            }

            structureProject.Database1.Catalog = structureScripting1;
            structureProject.Database2.Catalog = structureScripting2;
            structureProject.Database1.DatabaseInfo.DatabaseName = structureScripting1.Description.Name;
            structureProject.Database2.DatabaseInfo.DatabaseName = structureScripting2.Description.Name;

            ((IMatchedObjectsCollection)structureProject.Catalog).Reload();

            // For each pair, triggers skipped, the old object is looked up in the clone, and an
            // unknown key throws ERROR_WRONG_CLONE_SCRIPTER. Catalog entries holding the old
            // object as master or the new one as target are removed, and one entry pairing the two
            // is created. The diff then compares the old object with its renamed version.
            if (isContinueCompare)
            {
                foreach (KeyValuePair<ISqlObject, ISqlObject> pair in compareObjects)
                {
                    ISqlObject sqlObjFromStruct1 = pair.Key;
                    ISqlObject sqlObjFromStruct2 = pair.Value;

                    if (sqlObjFromStruct1 is SqlTrigger)
                    {
                        continue;
                    }

                    string sqlObjId = sqlObjFromStruct1.Key;

                    sqlObjFromStruct1 = structureScripting1.Objects[sqlObjFromStruct1.Key] as SqlObject;

                    if (sqlObjFromStruct1 == null)
                    {
                        throw new RefactoringException(Resource.ERROR_WRONG_CLONE_SCRIPTER, sqlObjId);
                    }

                    // Turned on for renamed pairs, so differences in name and owner are compared.
                    structureProject.Options.CheckDifferencesInNameOwner = true;

                    List<string> compareObjectsKeysToDiscard = new List<string>();
                    foreach (DictionaryEntry entry in structureProject.Catalog.Objects.AsIDictionary)
                    {
                        // Catalog table compare
                        CatalogTable ctable = entry.Value as CatalogTable;

                        if (ctable != null)
                        {
                            if ((ctable.InMaster && (ctable.Table1).Equals(sqlObjFromStruct1))
                                || (ctable.InTarget && ctable.Table2.Equals(sqlObjFromStruct2)))
                            {
                                compareObjectsKeysToDiscard.Add(entry.Key as string);

                                continue;
                            }
                        }

                        // Catalog object compare
                        CatalogObject cobj = entry.Value as CatalogObject;

                        if (cobj != null)
                        {
                            if ((cobj.InMaster && (cobj.SqlObject1).Equals(sqlObjFromStruct1))
                                || (cobj.InTarget && cobj.SqlObject2.Equals(sqlObjFromStruct2)))
                            {
                                compareObjectsKeysToDiscard.Add(entry.Key as string);
                            }
                        }
                    }

                    StructureCatalog catalogStructure = structureProject.Catalog as StructureCatalog;

                    if (catalogStructure != null)
                    {
                        SqlTable t = sqlObjFromStruct1 as SqlTable;

                        foreach (string key in compareObjectsKeysToDiscard)
                        {
                            structureProject.Catalog.Objects.Remove((string) key);

                            if (t != null)
                            {
                                catalogStructure.Tables.Remove(key);
                            }
                            else if (sqlObjFromStruct1 is SqlView)
                            {
                                catalogStructure.Views.Remove(key);
                            }
                            else if (sqlObjFromStruct1 is SqlProcedure)
                            {
                                catalogStructure.Procedures.Remove(key);
                            }
                            else if (sqlObjFromStruct1 is SqlFunction)
                            {
                                catalogStructure.Functions.Remove(key);
                            }
                            else if (sqlObjFromStruct1 is SqlTrigger)
                            {
                                catalogStructure.Triggers.Remove(key);
                            }
                        }

                        if (t != null)
                        {
                            catalogStructure.CreateCatalogTable(t, sqlObjFromStruct2 as SqlTable);
                        }
                        else
                        {
                            catalogStructure.CreateCatalogObject(sqlObjFromStruct1.ObjectClass,
                                sqlObjFromStruct1 as SqlObject, sqlObjFromStruct2 as SqlObject);
                        }
                    }
                }
            }

            ICollection<ISqlObject> compareObjects1 = helper.CompareObjects;

            // CompareAll is turned off for every collection, so only entries flagged below are
            // compared.
            foreach (object coll in structureProject.Catalog.CollectionsByObjectClass.Values)
            {
                ((MatchedObjectsCollection)coll).CompareAll = false;
            }

            List<CatalogObject> queues = new List<CatalogObject>();
            List<CatalogObject> services = new List<CatalogObject>();

            // An entry is compared when its source object is a master, or its target object was
            // added or listed in CompareObjects. Compared queues are remembered, and every service
            // entry is collected.
            foreach (CatalogObject structObject in structureProject.Catalog.Objects)
            {
                structObject.CheckedForComparison = false;

                if (ExistSqlObject(masterObjects, structObject.SqlObjectCore1) ||
                    ExistSqlObject(addedObjects, structObject.SqlObjectCore2) ||
                    ExistSqlObject(compareObjects1, structObject.SqlObjectCore2))
                {
                    structObject.CheckedForComparison = true;

                    if (structObject.ObjectClass == SqlObjClass.Queue)
                    {
                        queues.Add(structObject);
                    }
                }

                if (structObject.ObjectClass == SqlObjClass.CLRService)
                {
                    services.Add(structObject);
                }
            }

            // A service is also compared when its queue was selected; the match is by QueueId.
            foreach (CatalogObject queue in queues)
            {
                Sql2005Queue sql2005Queue = queue.SqlObjectSource as Sql2005Queue;

                if (sql2005Queue != null)
                {
                    foreach (CatalogObject service in services)
                    {
                        Sql2005Service sql2005Service = service.SqlObjectSource as Sql2005Service;

                        if (sql2005Service != null && sql2005Service.QueueId == sql2005Queue.Id)
                        {
                            service.CheckedForComparison = true;
                        }
                    }
                }
            }

            ((IMatchedObjectsCollection)structureProject.Catalog).Compare();

            structureProject.Options.IncludeDependentObjects = true;
            structureProject.ComparisonDirection = ComparisonDirection.ForwardSynchronization;

            ICollection<ISqlObject> modifiedObjects = helper.ModifiedObjects;
            // Synchronization selects entries whose target object was added or modified, or whose
            // source object is a master.
            foreach (CatalogObject catalogObj in structureProject.Catalog.Objects)
            {
                catalogObj.CheckedForSynchronize = false;

                if (ExistSqlObject(addedObjects, catalogObj.SqlObjectCore2) ||
                    ExistSqlObject(masterObjects, catalogObj.SqlObjectCore1) ||
                    ExistSqlObject(modifiedObjects, catalogObj.SqlObjectCore2))
                {
                    catalogObj.CheckedForSynchronize = true;
                }
            }

            string nextScript = string.Empty;

            structureProject.Catalog.Synchronize(out nextScript);

            // Every synchronized non-master object becomes a dependency keyed by CreateOrder, so
            // Dependencies follow creation order. An object missing on the source side is replaced
            // by its target object, except on the compare path and for the new associative table.
            // Encrypted objects are skipped unless the source was decrypted. SortedList.Add throws
            // on a repeated CreateOrder.
            SortedList<long, ISqlObject> dependenciesStack = new SortedList<long, ISqlObject>();

            foreach (CatalogObject structureObj in structureProject.Structure.AllObjectsForSync)
            {
                if (ExistSqlObject(masterObjects, structureObj.SqlObjectCore1))
                {
                    continue;
                }

                SqlObject originalObj = structureObj.SqlObjectCore1;

                if (originalObj == null)
                {
                    if (isContinueCompare)
                    {
                        continue;
                    }

                    originalObj = structureObj.SqlObjectCore2;

                    if (IsAssociativeTable(helper, originalObj))
                    {
                        continue;
                    }
                }

                if (originalObj == null)
                {
                    continue;
                }

                if (!wasDecryptObjects)
                {
                    SqlCommentedObject sqlCommentedObject = originalObj as SqlCommentedObject;
                    if (sqlCommentedObject != null && sqlCommentedObject.IsEncripted)
                    {
                        continue;
                    }
                }

                dependenciesStack.Add(structureObj.CreateOrder, originalObj);
            }

            m_dependencies.AddRange(dependenciesStack.Values);

            foreach (Diff.Engine.Comments.Warning warning in structureProject.Warnings)
            {
                AddWarning(warning);
            }

            // Summaries added earlier by the start and end callbacks are saved, and the diff
            // summaries are sorted. Saved entries with negative TopOrder are then inserted at the
            // top in their own order, and the rest are appended.
            List<Summary> saveSummaries = new List<Summary>(m_summaries);
            m_summaries.Clear();

            foreach (Diff.Engine.Comments.Summary summary in structureProject.Summaries)
            {
                m_summaries.Add(new Summary(summary));
            }

            m_summaries.Sort();

            int sumInsertIndex = 0;

            foreach (Summary summary in saveSummaries)
            {
                if (summary.TopOrder < 0)
                {
                    m_summaries.Insert(sumInsertIndex, summary);

                    sumInsertIndex += 1;

                    continue;
                }

                m_summaries.Add(summary);
            }

            // Only the options of m_metadataHelper's scripting are put back; on the compare path
            // the source side was a clone.
            m_metadataHelper.Scripting.FormatProvider.Options = oldOptions;

            ((IMatchedObjectsCollection)structureProject.Catalog).Clear();
            // The catalog is freed and both scriptings are detached from the project summaries
            // before a forced collection.
            structureProject.SourceDatabase.Catalog.Free();
            structureScripting1.FormatProvider.Summaries = null;
            structureScripting2.FormatProvider.Summaries = null;

            GC.Collect();

            return nextScript;
        }
    }
}
