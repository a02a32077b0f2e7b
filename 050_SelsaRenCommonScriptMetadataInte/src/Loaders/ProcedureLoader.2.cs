/*
 * Turns parsed CREATE PROCEDURE and ALTER PROCEDURE trees into procedure objects in the metadata
 * source's data-object store. LoadObject routes on the root symbol. The create path first scans
 * the root's direct children for the name, number, replication flag and CLR marker. It then builds
 * one of three things: a CLR procedure, a standard procedure, or a numbered procedure linked to a
 * procedure already in the store. The alter path finds the stored procedure by name and re-applies
 * parameters and WITH options to it. Both paths share ParseProcedureParameters, which numbers
 * parameters from 1 on each call, and ParseProcedureOptions.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Metadata;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	/// <summary>
	/// Load procedure into current metadata
	/// </summary>
	internal class ProcedureLoader : ObjectLoader
	{
		/// <inheritdoc />
		public ProcedureLoader(MetadataSource source) : base(source)
		{
		}

		/// <inheritdoc />
		public override void LoadObject(NonterminalToken root)
		{
			// Roots that are neither statement kind fall through both branches, so nothing is
			// loaded and no error is saved.
			if (root.Symbol.Index == (int)SqlTerminalType.CREATE_PROCEDURE_STATEMENT)
			{
				LoadCreateObject(root);
			}
			else if (root.Symbol.Index == (int)SqlTerminalType.ALTER_PROCEDURE_STATEMENT)
			{
				LoadAlterObject(root);
			}
		}

		/// <summary>
		/// Process create object data
		/// </summary>
		/// <param name="root">Token that represent procedure</param>
		private void LoadCreateObject(NonterminalToken root)
		{
			// A procedure with no number clause keeps number 1 and counts as unnumbered, just like
			// an explicit ";1".
			bool isCLR = false;
			bool isNumberedProcedure = false;
			bool isReplicationProcedure = false;
			ObjectName name = null;
			int number = 1;

			// Only direct children of the root are inspected, and a later child of the same kind
			// overwrites what an earlier one set.
			for (int i = 0; i < root.Tokens.Length; i++)
			{
				int symboleIndex = root.Tokens[i].Symbol.Index;

				switch (symboleIndex)
				{
					case (int)SqlNonTerminalType.OBJECT_NAME:
						{
							name = ObjectName.GetObjectName(root.Tokens[i]);
							break;
						}
					case (int)SqlNonTerminalType.PROC_NUMBER:
						{
							// The INTEGER is searched for inside the number clause. For example,
							// ";3" gives number 3 and marks the procedure as numbered, while ";1"
							// leaves it unnumbered. Convert.ToInt32 throws on text that is not a
							// valid Int32.
							Token numberToken = ParsedTreeHelper.FindToken(root.Tokens[i].AsNonterminal, (int)SqlTerminalType.INTEGER);
							if (numberToken != null)
							{
								number = Convert.ToInt32(numberToken.Text);
								if (number > 1)
								{
									isNumberedProcedure = true;
								}
							}
							break;
						}
					case (int)SqlNonTerminalType.FOR_REPLICATION:
						{
							// The replication node can appear with no children, so the flag is set
							// only when it actually holds tokens.
							if (root.Tokens[i].AsNonterminal.Tokens.Length > 0)
							{
								isReplicationProcedure = true;
							}
							break;
						}
					case (int)SqlNonTerminalType.CLR_PROC_SPEC:
						{
							// CLR is recognised only when the spec's first non-comment child is
							// the EXTERNAL keyword; any other body leaves isCLR false.
							Token firstToken = ParsedTreeHelper.GetFirstChildSkipComments(root.Tokens[i].AsNonterminal);
							if (firstToken != null && firstToken.Symbol.Index == (int)SqlTerminalType.EXTERNAL)
							{
								isCLR = true;
							}
							break;
						}
				}
			}

			//Procedure name is not parsed, fail
			if (name == null)
			{
				// Without a name nothing is stored and no error is recorded.
				return;
			}

			// ProcessTechnicalComment receives the name by ref, so it may replace the name used
			// for the object built below.
			if (root.Symbol.Index == (int)SqlTerminalType.CREATE_PROCEDURE_STATEMENT)
			{
				//Process comments before object creation, because we don't need comments on alter statements
				ProcessTechnicalComment(root, ref name);
			}

			// An unnumbered procedure becomes a new CLR or standard object. A numbered one is
			// attached to an existing base procedure of the same name instead.
			if (!isNumberedProcedure)
			{
				if (isCLR)
				{
					// The CLR branch sets no Definition and no replication flag, reads no WITH
					// options, and parses parameters even when FOR REPLICATION was found.
					var clrProcedure = new ClrProcedure(Source.DataObjectsStore);
					clrProcedure.Id = GetNextId();
					clrProcedure.Name = name.Name;
					clrProcedure.SchemaName = name.SchemaName;

					for (int i = 0; i < root.Tokens.Length; i++)
					{
						int symbolIndex = root.Tokens[i].Symbol.Index;
						switch (symbolIndex)
						{
							case (int)SqlNonTerminalType.CLR_PROC_SPEC:
								{
									FunctionLoader.ParseImlementation(root.Tokens[i].AsNonterminal, clrProcedure);
									break;
								}
							case (int)SqlNonTerminalType.PROCEDURE_OPTION_LIST:
								{
									ParseProcedureParameters(root.Tokens[i].AsNonterminal, clrProcedure, Source);
									break;
								}
						}
					}

					Source.DataObjectsStore.AddDataObject(clrProcedure);
				}
				else
				{
					var procedure = new Objects.Procedure(Source.DataObjectsStore);
					// The Id is assigned before the token loop because ParseProcedureParameters
					// copies procedure.Id into each parameter's ParentId.
					procedure.Id = GetNextId();
					procedure.Name = name.Name;
					procedure.SchemaName = name.SchemaName;

					// The stored definition is text taken from the statement tree together with
					// the store's PreviousGo value.
					procedure.Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);
					procedure.IsForReplication = isReplicationProcedure;

					for (int i = 0; i < root.Tokens.Length; i++)
					{
						int symbolIndex = root.Tokens[i].Symbol.Index;
						switch (symbolIndex)
						{
							case (int)SqlNonTerminalType.PROCEDURE_OPTION_LIST:
								{
									// A replication procedure gets no Parameter objects, because
									// its parameter list is skipped.
									if (!isReplicationProcedure)
									{
										ParseProcedureParameters(root.Tokens[i].AsNonterminal, procedure, Source);
									}
									break;
								}
							case (int)SqlNonTerminalType.WITH_PROCEDURE_OPTION_LIST:
								{
									ParseProcedureOptions(root.Tokens[i].AsNonterminal, procedure);
									break;
								}
						}
					}

					Source.DataObjectsStore.AddDataObject(procedure);
				}
			}
			else
			{
				// The base procedure must already be stored. The cast to Objects.Procedure means a
				// CLR procedure with the same name is not matched and ends in the error below.
				var procedure = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Procedure, name.SchemaName, name.Name) as Objects.Procedure;

				if (procedure == null)
				{
					Source.DataObjectsStore.SaveError(Resources.IgnoreAlterObjectWithSchema, SqlTypes.Procedure, name.SchemaName, name.Name);
				}
				else
				{
					// A numbered procedure carries no name or parameters of its own; it is tied to
					// the base procedure through the parent id and its number.
					var numberedProcedure = new NumberedProcedure(Source.DataObjectsStore);
					numberedProcedure.SetParentId(procedure.Id);
					numberedProcedure.Number = number;

					numberedProcedure.Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);

					Source.DataObjectsStore.AddDataObject(numberedProcedure);
				}
			}
		}

		/// <summary>
		/// Process alter object data
		/// </summary>
		/// <param name="root">Token that represent procedure</param>
		private void LoadAlterObject(NonterminalToken root)
		{
			SqlObject procedure = null;

			// Every OBJECT_NAME child triggers a lookup, and the last one wins. Each failed lookup
			// saves its own error.
			for (int i = 0; i < root.Tokens.Length; i++)
			{
				if (root.Tokens[i].Symbol.Index == (int)SqlNonTerminalType.OBJECT_NAME)
				{
					var name = ObjectName.GetObjectName(root.Tokens[i]);
					// The lookup passes the schema given in the alter statement, falling back to the
					// default schema when none is given.
					procedure = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Procedure, name.SchemaName, name.Name) as SqlObject;
					if (procedure == null)
					{
						Source.DataObjectsStore.SaveError(Resources.IgnoreAlterObjectWithSchema, SqlTypes.Procedure, name.SchemaName, name.Name);
					}
				}
			}

			if (procedure != null)
			{
				// The CLR and standard checks are independent type tests, so at most one of the
				// two blocks runs for a given object.
				if (procedure is Objects.Procedure StandardProcedure)
				{
					for (int i = 0; i < root.Tokens.Length; i++)
					{
						int symbolIndex = root.Tokens[i].Symbol.Index;
						switch (symbolIndex)
						{
							case (int)SqlNonTerminalType.PROCEDURE_OPTION_LIST:
								{
									// The replication flag comes from the stored object as set at
									// create time, not from the ALTER text.
									if (!StandardProcedure.IsForReplication)
									{
										// Parameters parsed here are numbered from 1 again and
										// added as new objects. Nothing in this method removes the
										// ones added at create time.
										ParseProcedureParameters(root.Tokens[i].AsNonterminal, procedure, Source);
									}
									break;
								}
							case (int)SqlNonTerminalType.WITH_PROCEDURE_OPTION_LIST:
								{
									ParseProcedureOptions(root.Tokens[i].AsNonterminal, StandardProcedure);
									break;
								}
						}
					}
				}

				if (procedure is ClrProcedure clrProcedure)
				{
					for (int i = 0; i < root.Tokens.Length; i++)
					{
						int symbolIndex = root.Tokens[i].Symbol.Index;
						switch (symbolIndex)
						{
							case (int)SqlNonTerminalType.CLR_PROC_SPEC:
								{
									FunctionLoader.ParseImlementation(root.Tokens[i].AsNonterminal, clrProcedure);
									break;
								}
							case (int)SqlNonTerminalType.PROCEDURE_OPTION_LIST:
								{
									ParseProcedureParameters(root.Tokens[i].AsNonterminal, procedure, Source);
									break;
								}
						}
					}
				}
			}
		}

		/// <summary>
		/// Parse procedure parameters
		/// </summary>
		/// <param name="parametersRoot">Token that represent parameters structure</param>
		/// <param name="procedure">Procedure on that parameter belongs to</param>
		/// <param name="source">Metadata source on that we are working</param>
		public static void ParseProcedureParameters(NonterminalToken parametersRoot, SqlObject procedure, MetadataSource source)
		{
			// Parameter nodes of both procedure and function shape are collected, along with
			// CURSOR terminals.
			var tokensFilter = new List<int>();
			tokensFilter.Add((int)SqlNonTerminalType.PROCEDURE_PARAM);
			tokensFilter.Add((int)SqlNonTerminalType.FUNCTION_PARAM);

			tokensFilter.Add((int)SqlTerminalType.CURSOR);

			List<Token> names = ParsedTreeHelper.FindTokens(parametersRoot, tokensFilter, null, null);
			// Ids follow document order within this call. For example, "(@a int, @b int OUTPUT)"
			// yields ids 1 and 2, and only the second has IsOutput set.
			int parameterId = 1;

			foreach (Token element in names)
			{
				var parameter = new Parameter(procedure.DataObjectsStore);
				parameter.Id = parameterId++;
				parameter.ParentId = procedure.Id;

				// Each flag is set from a direct child of the parameter node, and a repeated
				// Identifier child overwrites the name.
				for (int i = 0; i < element.AsNonterminal.Tokens.Length; i++)
				{
					if (element.AsNonterminal.Tokens[i].Symbol.Index == (int)SqlTerminalType.Identifier)
					{
						parameter.Name = element.AsNonterminal.Tokens[i].Text;
					}

					if (element.AsNonterminal.Tokens[i].Symbol.Index == (int)SqlNonTerminalType.DATA_TYPE)
					{
						SqlDataType type = SqlDataType.GetSqlDataType(element.AsNonterminal.Tokens[i], source);
						parameter.SqlDataType = type;
					}

					if (element.AsNonterminal.Tokens[i].Symbol.Index == (int)SqlTerminalType.OUTPUT)
					{
						parameter.IsOutput = true;
					}

					if (element.AsNonterminal.Tokens[i].Symbol.Index == (int)SqlTerminalType.READONLY)
					{
						parameter.IsReadonly = true;
					}
				}

				// The parameter is added through the store reached from the procedure's own store,
				// not through the source argument.
				procedure.DataObjectsStore.MetadataSource.DataObjectsStore.AddDataObject(parameter);
			}
		}

		/// <summary>
		/// Parse procedure options
		/// </summary>
		/// <param name="optionsRoot">Token that represent options structure</param>
		/// <param name="procedure">Procedure on that option belongs to</param>
		private void ParseProcedureOptions(NonterminalToken optionsRoot, Objects.Procedure procedure)
		{
			// Only direct children of the WITH list are examined. Flags are only ever set to true
			// here, never cleared.
			for (int i = 0; i < optionsRoot.Tokens.Length; i++)
			{
				if (optionsRoot.Tokens[i].Symbol.Index == (int)SqlTerminalType.RECOMPILE)
				{
					procedure.IsRecompiled = true;
				}
				if (optionsRoot.Tokens[i].Symbol.Index == (int)SqlTerminalType.ENCRYPTION)
				{
					procedure.IsEncrypted = true;
				}
				if (optionsRoot.Tokens[i].Symbol.Index == (int)SqlTerminalType.EXECUTE_AS_OPTION)
				{
					// The principal is the last non-comment child of the EXECUTE AS node, and its
					// text is passed through ExtractQuoteString.
					Token principal = ParsedTreeHelper.GetLastChildSkipComments(optionsRoot.Tokens[i].AsNonterminal);
					if (principal != null)
					{
						procedure.ExecuteAsPrincipalName = StringHelper.ExtractQuoteString(principal.Text);
					}
				}
			}
		}
	}
}
