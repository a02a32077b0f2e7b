/*
 * Reads a parsed ALTER AUTHORIZATION statement and stores an Authorization object that links a
 * principal name to an entity name and type. The entity class keyword, if present, picks the
 * SqlTypes value, which ParseObject may still change. The entity and principal names come from the
 * first Entity and EntityPart tokens of the statement, and nothing is stored when either token is
 * missing.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class AuthorizationLoader : ILoader
    {
        private readonly MetadataSource source;

        public AuthorizationLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            // With no entity class keyword, the entity is treated as a plain object.
            var entityType = SqlTypes.Object;
            Token sntEntityType = ParsedTreeHelper.FindToken(root, SymbolTable.NonterminalIndex.ALTER_TASK_ENTITY_TYPE, false);

            if (sntEntityType != null && sntEntityType != null)
            {
                // The class text is trimmed at the end and upper-cased, then tested by suffix
                // against each keyword in turn. The first match wins, so the order of these checks
                // decides multi-word classes, and a text that matches none keeps the default.
                string tokText = sntEntityType.Text.TrimEnd().ToUpperInvariant();

                if (tokText.EndsWith(SymbolTable.TerminalText.OBJECT))
                {
                    entityType = SqlTypes.Object;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.TYPE))
                {
                    entityType = SqlTypes.DataType;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.COLLECTION))
                {
                    entityType = SqlTypes.XmlSchemaCollection;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.CATALOG))
                {
                    entityType = SqlTypes.FulltextCatalog;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.STOPLIST))
                {
                    entityType = SqlTypes.FulltextStopList;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.SCHEMA))
                {
                    entityType = SqlTypes.Schema;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.ASSEMBLY))
                {
                    entityType = SqlTypes.Assembly;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.ROLE))
                {
                    // A role class is stored with the User type.
                    entityType = SqlTypes.User;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.CONTRACT))
                {
                    entityType = SqlTypes.Contract;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.SERVICE))
                {
                    entityType = SqlTypes.Service;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.BINDING))
                {
                    entityType = SqlTypes.RemoteServiceBinding;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.ROUTE))
                {
                    entityType = SqlTypes.Route;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.KEY))
                {
                    // Any class text ending in the KEY keyword text is stored as a symmetric key.
                    entityType = SqlTypes.SymmetricKey;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.ENDPOINT))
                {
                    entityType = SqlTypes.Endpoint;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.CERTIFICATE))
                {
                    entityType = SqlTypes.Certificate;
                }
                else if (tokText.EndsWith(SymbolTable.TerminalText.LIST))
                {
                    entityType = SqlTypes.SearchPropertyList;
                }
            }

            // Both searches run over the whole statement; if either finds nothing, the statement
            // is dropped without saving an error.
            var sntEntity = ParsedTreeHelper.FindToken(root, SymbolTable.TerminalIndex.Entity, false);
            if (sntEntity == null)
                return;

            var sntPrincipal = ParsedTreeHelper.FindToken(root, SymbolTable.TerminalIndex.EntityPart, false);
            if (sntPrincipal == null)
                return;

            var auth = new Authorization(source.DataObjectsStore);
            auth.PrincipalName = ObjectName.GetObjectName(sntPrincipal);
            auth.EntityName = ParseObject(sntEntity.AsNonterminal, ref entityType);
            auth.SetEntityType(entityType);

            // The entity name is null when its node holds no Entity or EntityPart token, and in
            // that case nothing is stored.
            if (auth.EntityName != null && auth.PrincipalName != null)
            {
                source.DataObjectsStore.AddDataObject(auth);
            }
        }

        /// <summary>
        /// Resolves the entity name, and switches the type to MessageType when the name node
        /// contains the MESSAGE keyword, overriding the class chosen from the keyword text. With
        /// exactly one Entity or EntityPart token the name is built from that token; with two or
        /// more it is built from the whole node; with none it returns null.
        /// </summary>
        private static ObjectName ParseObject(NonterminalToken nameToken, ref SqlTypes objType)
        {
            Token rez = null;

            if (ParsedTreeHelper.FindToken(nameToken, SymbolTable.TerminalIndex.MESSAGE, false) != null)
            {
                objType = SqlTypes.MessageType;
            }
                        
            if (rez != null)
                return ObjectName.GetObjectName(rez);

            var names = new List<int>();
            names.Add(SymbolTable.TerminalIndex.Entity);
            names.Add(SymbolTable.TerminalIndex.EntityPart);
            var tokens = ParsedTreeHelper.FindTokens(nameToken, names, null, names);

            if (tokens.Count == 1)
            {
                return ObjectName.GetObjectName(tokens[0]);
            }
            if (tokens.Count >= 1)
            {
                return ObjectName.GetObjectName(nameToken);
            }
            return null;            

        }
    }
}
