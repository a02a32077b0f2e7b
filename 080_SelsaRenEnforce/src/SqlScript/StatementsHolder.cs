/*
 * A base for statements that contain other statements. Its constructor fills the inherited
 * statements list through Statement.BuildStatements. Almost every public property is a typed view
 * of that list, computed again on each read. AllSelectStatements adds the subqueries of DML
 * statements to the direct selects. NestedLevel counts how deeply the holder sits inside
 * conditional parents.
 */
using SelsaRen.Enforce.SqlMetaData;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Enforce.SqlScript
{
    public abstract class StatementsHolder : Statement
    {
        /// <summary>
        /// Unlike SelectStatements, this also takes in subqueries found inside DML statements; the
        /// list is rebuilt on every read.
        /// </summary>
        public IReadOnlyCollection<SelectStatement> AllSelectStatements => LazyLoadedAllSelectStatements();
        /// <summary>
        /// Each typed property below calls WhereTyped on the statements list on every read; nothing
        /// is cached, so a result reflects the list as it is at that moment.
        /// </summary>
        public IReadOnlyCollection<AlterTable> AlterTableStatements => statements.WhereTyped<AlterTable>();
        public IReadOnlyCollection<AssignVarExpr> AssignVarExpressions => statements.WhereTyped<AssignVarExpr>();
        public IReadOnlyCollection<CallProc> CallsProcedures => statements.WhereTyped<CallProc>();
        public IReadOnlyCollection<CommitStatement> CommitStatements => statements.WhereTyped<CommitStatement>();
        public IReadOnlyCollection<CreateFunction> CreateAlterFunctionStatements => statements.WhereTyped<CreateFunction>();
        public IReadOnlyCollection<CreateProcedure> CreateAlterProcedureStatements => statements.WhereTyped<CreateProcedure>();
        public IReadOnlyCollection<CreateTrigger> CreateAlterTriggerStatements => statements.WhereTyped<CreateTrigger>();
        public IReadOnlyCollection<CreateView> CreateAlterViewStatements => statements.WhereTyped<CreateView>();
        public IReadOnlyCollection<CreateIndex> CreateIndexStatements => statements.WhereTyped<CreateIndex>();
        public IReadOnlyCollection<CreateTable> CreateTableStatements => statements.WhereTyped<CreateTable>();
        public IReadOnlyCollection<CreateType> CreateTypeStatements => statements.WhereTyped<CreateType>();
        public IReadOnlyCollection<CursorClose> CursorCloseStatements => statements.WhereTyped<CursorClose>();
        public IReadOnlyCollection<CursorDeallocate> CursorDeallocateStatements => statements.WhereTyped<CursorDeallocate>();
        public IReadOnlyCollection<CursorDeclare> CursorDeclareStatements => statements.WhereTyped<CursorDeclare>();
        public IReadOnlyCollection<CursorFetch> CursorFetchStatements => statements.WhereTyped<CursorFetch>();
        public IReadOnlyCollection<CursorOpen> CursorOpenStatements => statements.WhereTyped<CursorOpen>();
        public IReadOnlyCollection<DBCCStatement> DBCCStatements => statements.WhereTyped<DBCCStatement>();
        public IReadOnlyCollection<DDLStatement> DDLStatements => statements.WhereTyped<DDLStatement>();
        public IReadOnlyCollection<Declaration> Declarations => statements.WhereTyped<Declaration>();
        public IReadOnlyCollection<DeclareTable> DeclareTableStatements => statements.WhereTyped<DeclareTable>();
        public IReadOnlyCollection<DeleteStatement> DeleteStatements => statements.WhereTyped<DeleteStatement>();
        public IReadOnlyCollection<DMLStatement> DMLStatements => statements.WhereTyped<DMLStatement>();
        public IReadOnlyCollection<DropStatement> DropStatements => statements.WhereTyped<DropStatement>();
        public IReadOnlyCollection<DynamicSQL> DynamicSQLs => statements.WhereTyped<DynamicSQL>();
        public IReadOnlyCollection<ScriptError> Errors => statements.WhereTyped<ScriptError>();
        public IReadOnlyCollection<ExecStatement> ExecStatements => statements.WhereTyped<ExecStatement>();
        public IReadOnlyCollection<GoToStatement> GOTOStatements => statements.WhereTyped<GoToStatement>();
        /// <summary>
        /// Only CURSOR declarations count here; a batch that opens or fetches a cursor without
        /// declaring it reports false.
        /// </summary>
        public bool HasCursors => CursorDeclareStatements.Count > 0;
        /// <summary>
        /// True once at least one DynamicSQL statement is present; the count is recomputed on each
        /// read.
        /// </summary>
        public bool HasDynamicSQLs => DynamicSQLs.Count > 0;
        public bool HasErrors => Errors.Count > 0;
        public IReadOnlyCollection<IfElseStatement> IfElseStatements => statements.WhereTyped<IfElseStatement>();
        public IReadOnlyCollection<InsertStatement> InsertStatements => statements.WhereTyped<InsertStatement>();
        /// <summary>
        /// Lets callers tell a container from a simple statement without a type check.
        /// </summary>
        public override bool IsHolder => true;
        public IReadOnlyCollection<LabelStatement> Labels => statements.WhereTyped<LabelStatement>();
        public IReadOnlyCollection<MergeStatement> MergeStatements => statements.WhereTyped<MergeStatement>();
        /// <summary>
        /// A container statement does not need a terminating semicolon of its own.
        /// </summary>
        public override bool MustEndWithSemicolon => false;
        /// <summary>
        /// A holder directly under a conditional is one level deeper than that conditional; every
        /// other holder is level 1.
        /// </summary>
        public int NestedLevel => LazyLoadedNestedLevel();
        public IReadOnlyCollection<PrintStatement> PrintStatements => statements.WhereTyped<PrintStatement>();
        public IReadOnlyCollection<RaiserrorStatement> RaiserrorStatements => statements.WhereTyped<RaiserrorStatement>();
        public IReadOnlyCollection<READTEXTStatement> READTEXTStatements => statements.WhereTyped<READTEXTStatement>();
        public IReadOnlyCollection<RollbackStatement> RollbackStatements => statements.WhereTyped<RollbackStatement>();
        public IReadOnlyCollection<SelectStatement> SelectStatements => statements.WhereTyped<SelectStatement>();
        public IReadOnlyCollection<SetStatement> SetStatements => statements.WhereTyped<SetStatement>();
        public IReadOnlyCollection<SetUserStatement> SetUserStatements => statements.WhereTyped<SetUserStatement>();
        public IReadOnlyCollection<TransactionStatement> TransactionStatements => statements.WhereTyped<TransactionStatement>();
        public IReadOnlyCollection<TryCatchStatement> TryCatchStatements => statements.WhereTyped<TryCatchStatement>();
        public IReadOnlyCollection<UpdateStatement> UpdateStatements => statements.WhereTyped<UpdateStatement>();
        public IReadOnlyCollection<UPDATETEXTStatement> UPDATETEXTStatements => statements.WhereTyped<UPDATETEXTStatement>();
        public IReadOnlyCollection<UseStatement> UseStatements => statements.WhereTyped<UseStatement>();
        public IReadOnlyCollection<WaitforStatement> WaitforStatements => statements.WhereTyped<WaitforStatement>();
        public IReadOnlyCollection<WhileStatement> WhileStatements => statements.WhereTyped<WhileStatement>();
        public IReadOnlyCollection<WRITETEXTStatement> WRITETEXTStatements => statements.WhereTyped<WRITETEXTStatement>();

        internal StatementsHolder(StatementBuilder builder) : base(builder)
        {
            // This runs after the base constructor, so the child statements are built into the
            // list this type owns; each typed property depends on that list being filled here.
            Statement.BuildStatements(this, statements);
        }

        private IReadOnlyCollection<SelectStatement> LazyLoadedAllSelectStatements()
        {
            var lst = new List<SelectStatement>();
            // Direct SELECT statements come first; the subqueries of each DML statement follow, in
            // statement order.
            lst.AddRange(SelectStatements);

            // The cast is safe because the filter keeps only DMLStatement instances; a DML
            // statement with no subqueries adds nothing.
            Statements.Where(stmt => stmt is DMLStatement)
                .ForEach(stmt => lst.AddRange(((DMLStatement)stmt).SubQueries));
                
            return lst;
        }

        /// <summary>
        /// The `is` test is false for a null Parent, so a top-level holder gets 1. A holder whose
        /// parent conditional reports 2 gets 3; a holder under a non-conditional parent restarts at
        /// 1.
        /// </summary>
        private int LazyLoadedNestedLevel() =>
            Parent is ConditionalStatement
                ? ((ConditionalStatement)Parent).NestedLevel + 1
                : 1;
    }
}
