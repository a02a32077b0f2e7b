using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	/// <summary>
	/// Class for processing credential metadata from parsed tree
	/// </summary>
	internal class CredentialLoader : ILoader
	{
		readonly MetadataSource source;

		public CredentialLoader(MetadataSource source)
		{
			this.source = source;
		}

		/// <summary>
		/// Load parsed object
		/// </summary>
		/// <param name="root">object root</param>
		public void LoadObject(NonterminalToken root)
		{
			switch (root.Symbol.Index)
			{
				case (int)grammar.symbols.alter_credential:
					LoadAlter(root);
					break;
				case (int)grammar.symbols.create_credential:
					LoadCreate(root);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Load the create credential statement.
		/// </summary>
		/// <param name="root">Parse tree root</param>
		private void LoadCreate(NonterminalToken root)
		{
			Credential credential = new Credential(source.DataObjectsStore);
			credential.Id = GeneratingHelper.GetNextId(SqlTypes.Credential);

			SetCredentialParam(credential, GetTokens(root));

			source.DataObjectsStore.AddDataObject(credential);
		}

		/// <summary>
		/// Load the alter credential statement.
		/// </summary>
		/// <param name="root">Parse tree root</param>
		private void LoadAlter(NonterminalToken root)
		{
			// ALTER only changes a credential already in the store; a name that cannot be found
			// records an error and stops, and a statement with no id changes nothing.
			Credential credential = null;
			Token name = ParsedTreeHelper.FindToken(root, (int)grammar.symbols.id, false);
			if (name != null)
			{
				ObjectName objectName = ObjectName.GetObjectName(name);
				credential = source.DataObjectsStore.FindObject(SqlTypes.Credential, null, objectName.Name) as Credential;
				if (credential == null)
				{
					source.DataObjectsStore.SaveError(Resources.IgnoreAlterObjectWithSchema, SqlTypes.Table, objectName.SchemaName, objectName.Name);
					return;
				}
			}

			if (credential == null)
			{
				return;
			}

			// ALTER stamps ModifyDate with the local time and then applies only the string
			// constants, so the name is kept.
			credential.ModifyDate = System.DateTime.Now;
			SetCredentialParam(credential, ParsedTreeHelper.FindTokens(root, (int)grammar.symbols.sconst, new int[0], null));
		}

		/// <summary>
		/// Find credential identity and password tokens
		/// </summary>
		/// <param name="root">parent token</param>
		/// <returns>credential identity and password tokens</returns>
		private static List<Token> GetTokens(NonterminalToken root)
		{
			return ParsedTreeHelper.FindTokens(
				root,
				new int[] { (int)grammar.symbols.id, (int)grammar.symbols.sconst },
				null,
				null);
		}

		/// <summary>
		/// Set credential params
		/// </summary>
		/// <param name="credential">Credential</param>
		/// <param name="tokens">Credential parameters</param>
		private static void SetCredentialParam(Credential credential, List<Token> tokens)
		{
			foreach (Token item in tokens)
			{
				SetCredentialParam(credential, item);
			}
		}

		/// <summary>
		/// Set current credential param
		/// </summary>
		/// <param name="credential">credential</param>
		/// <param name="token">current param</param>
		private static void SetCredentialParam(Credential credential, Token token)
		{
			// Each value is identified by the tokens before it: the token just before selects the
			// field and the one before that qualifies it. Both lookups assume such tokens exist.
			Token prev = ParsedTreeHelper.GetPreviousToken(token);
			Token prevTerminal = ParsedTreeHelper.GetPreviousToken(prev);
			int i = prev.Symbol.Index;
			ObjectName paramName = null;


			// Avoid null error when different version of script is loaded
			if (token.Symbol.Index == (int)grammar.symbols.id)
			{
				paramName = ObjectName.GetObjectName(token);
			}

			// String constants lose their quotes, so IDENTITY = 'x' is stored as x.
			if (token.Symbol.Index == (int)grammar.symbols.sconst)
			{
				paramName = new ObjectName();
				paramName.Name = StringHelper.ExtractQuoteString(token.Text);
			}


			if (paramName == null)
			{
				return;
			}

			switch (i)
			{
				// Name
				case (int)grammar.symbols.CREDENTIAL:
					credential.Name = paramName.Name;
					break;
				// https://msdn.microsoft.com/en-us/library/mt270260.aspx
				// creadential extra params FOR CRYPTOGRAPHIC PROVIDER credential_provider_name
				case (int)grammar.symbols.PROVIDER:
					// PROVIDER is accepted only after CRYPTOGRAPHIC, as in FOR CRYPTOGRAPHIC
					// PROVIDER name.
					if (prevTerminal.Symbol.Index != (int)grammar.symbols.CRYPTOGRAPHIC)
						break;
					credential.ProviderName = paramName.Name;
					break;
				// credential paramether name end with =
				case (int)grammar.symbols.eq:
					SetCredentialExtraParams(credential, prev, paramName.Name);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Set a credential param given in the form name = value
		/// </summary>
		/// <param name="credential">credential</param>
		/// <param name="root">equals sign token</param>
		/// <param name="parametrName">param value</param>
		private static void SetCredentialExtraParams(Credential credential, Token root, string parametrName)
		{
			// The keyword before the '=' picks the field; only IDENTITY is mapped and any other
			// name = value pair is dropped.
			Token previosToken = ParsedTreeHelper.GetPreviousToken(root);
			switch (previosToken.Symbol.Index)
			{
				// https://msdn.microsoft.com/en-us/library/mt270260.aspx
				// IDENTITY = 'identity_name'
				case (int)grammar.symbols.IDENTITY:
					credential.CredentialIdentity = parametrName;
					break;
				default:
					break;
			}
		}
	}
}
