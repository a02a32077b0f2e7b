/*
 * Creates and alters full-text catalog objects in the data-objects store. LoadObject sends CREATE
 * statements to ParseCreateObject, which builds a new catalog from its name and parameters. It
 * sends ALTER statements to ParseAlterObject, which changes an existing catalog found by name. Any
 * other root symbol is ignored.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class FulltextCatalogLoader : ILoader
    {
        // Data
        protected MetadataSource source;

        // Constructors
        public FulltextCatalogLoader(MetadataSource source)
        {
            this.source = source;
        }

        /// <see cref="ILoader.LoadObject" />
        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case SScriptConstants.AlterFulltextStatement:
                    ParseAlterObject(root);
                    break;
                case SScriptConstants.CreateFulltextObject:
                    ParseCreateObject(root);
                    break;
            }
        }
        
        // Methods
        private void ParseCreateObject(NonterminalToken root)
        {
            FulltextCatalog fulltextCatalog = new FulltextCatalog(source.DataObjectsStore);
            // The id comes from GeneratingHelper by object type, because this class does not
            // derive from ObjectLoader.
            fulltextCatalog.Id = GeneratingHelper.GetNextId(SqlTypes.FulltextCatalog);

            // The catalog is stored only if a TableName child supplied its name. Parameters are
            // parsed either way, but an unnamed catalog is discarded.
            bool added = false;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case SScriptConstants.CreateFulltextCatalogParameterList:
                        List<int> searchedSymbols = new List<int>();
                        searchedSymbols.Add(SScriptConstants.SomeCreateFulltextCatalogParameter);
                        // Every parameter nonterminal under the list is passed to ParseFCParam, in
                        // source order.
                        foreach (Token parameter in ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, searchedSymbols, null, searchedSymbols))
                            ParseFCParam(parameter as NonterminalToken, fulltextCatalog);
                        break;

                    case SScriptConstants.TableName:
                        fulltextCatalog.Name = ObjectName.GetObjectName(root.Tokens[i]).Name;
                        added = true;
                        break;
                }
            }
            if (added)
                source.DataObjectsStore.AddDataObject(fulltextCatalog);
        }
        private static void ParseFCParam(NonterminalToken parameter, FulltextCatalog catalog)
        {
            // Scans the parameter's direct children, and each recognised symbol sets one property.
            // For example, DEFAULT sets IsDefault, and a string token becomes the path after
            // ExtractQuoteString.
            for (int i = 0; i < parameter.Tokens.Length; i++)
            {
                switch (parameter.Tokens[i].Symbol.Index)
                {
                    case SScriptConstants.OnOff:
                        catalog.IsAccentSensitivityOn = ParsedTreeHelper.GetValueFromOnOff(parameter.Tokens[i].AsNonterminal);
                        break;
                    case SScriptConstants.Default:
                        catalog.IsDefault = true;
                        break;
                    case SScriptConstants.TableName:
                        catalog.PrincipalName = ObjectName.GetObjectName(parameter.Tokens[i]).Name;
                        break;
                    case SScriptConstants.ObjectName:
                        // FileGroup keeps the whole ObjectName, while PrincipalName above keeps
                        // only its Name.
                        catalog.FileGroup = ObjectName.GetObjectName(parameter.Tokens[i]);
                        break;
                    case SScriptConstants.String:
                        catalog.FulltextCatalogPath = StringHelper.ExtractQuoteString(parameter.Tokens[i].Text);
                        break;
                }
            }
        }

        private void ParseAlterObject(NonterminalToken root)
        {
            FulltextCatalog catalog = null;
            // Tokens before the name are ignored because catalog is still null. A later TableName
            // repeats the lookup and can reset catalog to null. An unknown name leaves the store
            // unchanged.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == SScriptConstants.TableName)
                {
                    string name = ObjectName.GetObjectName(root.Tokens[i]).Name;
                    catalog = source.DataObjectsStore.FindObject(SqlTypes.FulltextCatalog, name) as FulltextCatalog;
                }
                if (catalog != null)
                {
                    // ALTER changes only accent sensitivity and the default flag. IsDefault can be
                    // set but is never cleared here.
                    if (root.Tokens[i].Symbol.Index == SScriptConstants.OnOff)
                        catalog.IsAccentSensitivityOn = ParsedTreeHelper.GetValueFromOnOff(root.Tokens[i].AsNonterminal);
                    else if (root.Tokens[i].Symbol.Index == SScriptConstants.Default)
                        catalog.IsDefault = true;
                }
            }
        }
    }
}
