/*
 * Turns parsed CREATE PROCEDURE and ALTER PROCEDURE trees into metadata objects in the source's
 * DataObjectsStore. A create first scans the statement's direct children for the name, number,
 * replication and CLR-info parts, then adds one object. That object is a ClrProcedure when the CLR
 * info starts with an external name, or a plain Procedure otherwise. When the number is above 1,
 * it is instead a NumberedProcedure linked to an already stored procedure of that name. An alter
 * looks up the stored procedure and applies the statement's parameters and options to it, and both
 * paths share the parameter and option parsing, with ParseProcedureParameters public and static so
 * it needs only the tree, the owning object and the source.
 */
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// This class is responsible for loading procedure objects
    /// </summary>
    class ProcedureLoader : ObjectLoader
    {
        public ProcedureLoader(MetadataSource source)
            : base(source)
        {
        }

        /// <summary>
        /// Only the two procedure statement kinds are handled; a root of any other kind is ignored
        /// without error.
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            if (root.Symbol.Index == GrammarRuleIndex.CREATE_PROCEDURE)
                LoadCreateObject(root);
            else if (root.Symbol.Index == GrammarRuleIndex.ALTER_PROCEDURE)
                LoadAlterObject(root);
        }

        /// <summary>
        /// Collects the statement's facts in one pass over the root's direct children before
        /// creating anything, so the object kind can be chosen from all of them together; nested
        /// tokens are reached only through the helpers.
        /// </summary>
        private void LoadCreateObject(NonterminalToken root)
        {
            bool isClr = false;
            bool isNumbered = false;
            bool isForReplication = false;
            ObjectName objectName = null;
            // Number defaults to 1, so a statement with no procedure number, or with number 1,
            // takes the plain-procedure path.
            int number = 1;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case GrammarRuleIndex.COMPOSITE_PROCEDURE_NAME_COMPOSITE:
                        objectName = ObjectName.GetObjectName(root.Tokens[i]);
                        break;

                    case GrammarRuleIndex.PROCEDURE_NUMBER:
                        // The number is the integer constant inside the number part, and if none
                        // is found the default stays; for example 'p;2' gives number 2 and marks
                        // the statement as numbered. Convert.ToInt32 throws on text that is not an
                        // Int32, such as a value above 2147483647.
                        Token tokenNumber = ParsedTreeHelper.FindToken(root.Tokens[i].AsNonterminal, GrammarRuleIndex.INTSCONST, false);
                        if (tokenNumber == null)
                            break;
                        number = Convert.ToInt32(tokenNumber.Text);
                        if (number > 1)
                            isNumbered = true;
                        break;

                    case GrammarRuleIndex.REPLICATION_OPTION_SELECTOR:
                        // Any child under the replication selector means FOR REPLICATION was
                        // written; an empty selector leaves the flag false.
                        if (root.Tokens[i].AsNonterminal.Tokens.Length > 0)
                            isForReplication = true;
                        break;

                    case GrammarRuleIndex.CLR_INFO:
                        // Only a CLR info part whose first non-comment child is an EXTERNAL NAME
                        // marks the procedure as CLR.
                        Token childClrToken = ParsedTreeHelper.GetFirstChildSkipComments(root.Tokens[i].AsNonterminal);
                        if (childClrToken != null && childClrToken.Symbol.Index == GrammarRuleIndex.EXTERNAL_NAME)
                            isClr = true;
                        break;
                }
            }

            // Without a name nothing is stored and no error is recorded.
            if (objectName == null)
                return;

            // ProcessTechnicalComment gets the name by reference, so objectName may be replaced
            // before it is used below.
            if(root.Symbol.Index == GrammarRuleIndex.CREATE_PROCEDURE)
                ProcessTechnicalComment(root, ref objectName);

            if (!isNumbered)
            {
                if (isClr)
                {
                    ClrProcedure clrProcedure = new ClrProcedure(Source.DataObjectsStore);
                    clrProcedure.Id = GetNextId();
                    clrProcedure.Name = objectName.Name;
                    clrProcedure.SchemaName = objectName.SchemaName;

                    // This second pass over the children fills the CLR implementation and
                    // parameters. It runs after Id is set because each parameter takes the
                    // procedure's Id as its ParentId, and those parameters reach the store before
                    // the procedure itself does.
                    for (int i = 0; i < root.Tokens.Length; i++)
                        switch (root.Tokens[i].Symbol.Index)
                        {
                            case GrammarRuleIndex.CLR_INFO:
                                FunctionLoader.ParseImlementation(root.Tokens[i].AsNonterminal, clrProcedure);
                                break;
                            case GrammarRuleIndex.PROCEDURE_PARAMETERS:
                                ParseProcedureParameters(root.Tokens[i].AsNonterminal, clrProcedure, Source);
                                break;
                        }                  
                    Source.DataObjectsStore.AddDataObject(clrProcedure);
                }
                else
                {
                    Procedure procedure = new Procedure(Source.DataObjectsStore);
                    procedure.Id = GetNextId();
                    procedure.Name = objectName.Name;
                    procedure.SchemaName = objectName.SchemaName;
                    // The definition text is built from the root and the store's PreviousGo; the
                    // CLR branch above stores no definition.
                    procedure.Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);
                    procedure.IsForReplication = isForReplication;

                    for (int i = 0; i < root.Tokens.Length; i++)
                        switch (root.Tokens[i].Symbol.Index)
                        {
                            case GrammarRuleIndex.PROCEDURE_PARAMETERS:
                                // Parameters of a FOR REPLICATION procedure are not recorded;
                                // continue here only moves on to the next child.
                                if (isForReplication)
                                    continue;
                                ParseProcedureParameters(root.Tokens[i].AsNonterminal, procedure, Source);
                                break;
                            case GrammarRuleIndex.PROCEDURE_OPTIONS:
                                ParseProcedureOptions(root.Tokens[i].AsNonterminal, procedure);
                                break;
                        }
                    Source.DataObjectsStore.AddDataObject(procedure);
                }
            }
            else
            {
                // A numbered procedure is stored as a child of the procedure with the same name,
                // so that procedure must already be in the store; otherwise an error is saved and
                // nothing is added.
                var procedure = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Procedure, objectName.SchemaName, objectName.Name) as Procedure;
                if (procedure == null)
                {
                    Source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’", SqlTypes.Procedure, objectName.SchemaName, objectName.Name));
                    return;
                }

                // For example, number 2 of dbo.p becomes a NumberedProcedure whose parent id is
                // the stored dbo.p's Id and whose Number is 2, with its own definition text.
                NumberedProcedure numberedProcedures = new NumberedProcedure(Source.DataObjectsStore);
                numberedProcedures.SetParentId(procedure.Id);
                numberedProcedures.Number = number;
                numberedProcedures.Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);
                Source.DataObjectsStore.AddDataObject(numberedProcedures);
            }
        }


        /// <summary>
        /// Applies an ALTER PROCEDURE to a procedure already in the store; this path never creates
        /// a new procedure object.
        /// </summary>
        private void LoadAlterObject(NonterminalToken root)
        {
            SqlObject procedure = null;
            // If several name parts appear, the last one decides the target, and each failed
            // lookup saves its own error.
            for (int i = 0; i < root.Tokens.Length; i++)
                if (root.Tokens[i].Symbol.Index == GrammarRuleIndex.COMPOSITE_PROCEDURE_NAME_COMPOSITE)
                {
                    ObjectName objectName = ObjectName.GetObjectName(root.Tokens[i]);
                    // The lookup passes the schema written in the ALTER statement, so it
                    // decides which procedure is found.
                    procedure = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Procedure, objectName.SchemaName, objectName.Name) as SqlObject;
                    if (procedure == null)
                        Source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’", SqlTypes.Procedure, objectName.SchemaName, objectName.Name));
                }

            // What is parsed follows the stored object's type, not the ALTER text. As a Procedure
            // it gets parameters (unless it is for replication) and options, and as a ClrProcedure
            // it gets its implementation and parameters.
            if (procedure != null)
            {
                if (procedure is Procedure)
                    for (int i = 0; i < root.Tokens.Length; i++)
                        switch (root.Tokens[i].Symbol.Index)
                        {
                            case GrammarRuleIndex.PROCEDURE_PARAMETERS:
                                // The replication flag comes from the stored procedure, since the
                                // ALTER's own replication selector is not examined on this path.
                                if (((Procedure)procedure).IsForReplication)
                                    continue;
                                ParseProcedureParameters(root.Tokens[i].AsNonterminal, procedure, Source);
                                break;
                            case GrammarRuleIndex.PROCEDURE_OPTIONS:
                                ParseProcedureOptions(root.Tokens[i].AsNonterminal, (Procedure)procedure);
                                break;
                        }
                if (procedure is ClrProcedure)
                    for (int i = 0; i < root.Tokens.Length; i++)
                        switch (root.Tokens[i].Symbol.Index)
                        {
                            case GrammarRuleIndex.CLR_INFO:
                                FunctionLoader.ParseImlementation(root.Tokens[i].AsNonterminal, (ClrProcedure)procedure);
                                break;
                            case GrammarRuleIndex.PROCEDURE_PARAMETERS:
                                ParseProcedureParameters(root.Tokens[i].AsNonterminal, procedure, Source);
                                break;
                        }
            }
        }

        public static void ParseProcedureParameters(NonterminalToken parametersRoot, SqlObject procedure, MetadataSource source)
        {
            List<int> militaryToken = new List<int>();
            militaryToken.Add(GrammarRuleIndex.k_ASSIGN);
            militaryToken.Add(GrammarRuleIndex.k_EQ);
            militaryToken.Add(GrammarRuleIndex.k_FOR);

            List<Token> tokens = ParsedTreeHelper.FindTokens(parametersRoot, militaryToken, null, null);
            int parametersCount = 1;
            foreach (Token parameters in tokens)
            {
                Parameter parameter = new Parameter(procedure.DataObjectsStore);
                parameter.Id = parametersCount++;
                parameter.ParentId = procedure.Id;

                // Children are matched independently, so one node may set several fields; the
                // OUTPUT and READONLY flags are only ever set to true here, never cleared.
                for (int i = 0; i < parameters.AsNonterminal.Tokens.Length; i++)
                {
                    if (parameters.AsNonterminal.Tokens[i].Symbol.Index == GrammarRuleIndex.LOCALDEFAULTID)
                        parameter.Name = parameters.AsNonterminal.Tokens[i].Text;

                    if (parameters.AsNonterminal.Tokens[i].Symbol.Index == GrammarRuleIndex.SQLDATATYPE_COMPOSITE)
                    {
                        // The data type is resolved through the source, which GetSqlDataType
                        // receives along with the type node.
                        SqlDataType type = SqlDataType.GetSqlDataType(parameters.AsNonterminal.Tokens[i], source);
                        parameter.SqlDataType =  type;
                    }
                        
                    if (parameters.AsNonterminal.Tokens[i].Symbol.Index == GrammarRuleIndex.K_OUTPUT)
                        parameter.IsOutput = true;

                    if (parameters.AsNonterminal.Tokens[i].Symbol.Index == GrammarRuleIndex.K_READONLY)
                        parameter.IsReadonly = true;
                }

                // The parameter is added to the store reached through the owner's own store and
                // its MetadataSource, not through the source argument.
                procedure.DataObjectsStore.MetadataSource.DataObjectsStore.AddDataObject(parameter);
            }
        }

        /// <summary>
        /// Options only turn flags on, so on ALTER an option left out of the statement keeps an
        /// earlier true value from the create.
        /// </summary>
        private void ParseProcedureOptions(NonterminalToken optionsRoot, Procedure procedure)
        {
            for (int i = 0; i < optionsRoot.Tokens.Length; i++)
            {
                if (optionsRoot.Tokens[i].Symbol.Index == GrammarRuleIndex.K_RECOMPILE)
                    procedure.IsRecompiled = true;

                if (optionsRoot.Tokens[i].Symbol.Index == GrammarRuleIndex.K_ENCRYPTION)
                    procedure.IsEncrypted = true;

                if (optionsRoot.Tokens[i].Symbol.Index == GrammarRuleIndex.NATIVECOMPILATIONOPTION)
                {
                    // The principal name is the last non-comment child of the native-compilation
                    // option, with its quotes removed; if there is no such child,
                    // ExecuteAsPrincipalName stays as it was.
                    Token principalNameToken = ParsedTreeHelper.GetLastChildSkipComments(optionsRoot.Tokens[i].AsNonterminal);
                    if (principalNameToken != null)
                        procedure.ExecuteAsPrincipalName = StringHelper.ExtractQuoteString(principalNameToken.Text);
                }
            }
        }
    }
}
