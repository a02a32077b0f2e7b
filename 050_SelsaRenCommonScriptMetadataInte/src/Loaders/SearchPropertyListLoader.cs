/*
 * Handles CREATE and ALTER SEARCH PROPERTY LIST statements against the metadata store. Create
 * builds a new SearchPropertyList from the first identifier (its name), any later identifier (the
 * principal) and an optional schemed object naming a parent list. It stores the list only if a
 * name was read. Alter finds the existing list by name, then either adds a SearchProperty built
 * from the ADD clause or drops one matched by its quoted name. An alter naming an unknown list,
 * missing the add/drop keyword or the quoted name, or carrying an unparsable GUID or integer id
 * changes nothing.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class SearchPropertyListLoader : ILoader
    {
        /// <summary>
        /// Source whose DataObjectsStore receives new lists and is searched when a list is altered.
        /// </summary>
        protected MetadataSource source;

        internal SearchPropertyListLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case TokenTypes.CreateSearchPropertyListStatement:
                    ParseCreateObject(root);
                    break;
                case TokenTypes.AlterSearchPropertyListStatement:
                    ParseAlterObject(root);
                    break;
            }
        }

        private void ParseCreateObject(NonterminalToken root)
        {
            SearchPropertyList searchPropertyList = new SearchPropertyList(this.source.DataObjectsStore);
            // Marks that the first identifier has been taken as the name, so any later identifiers
            // are read as the principal.
            bool searchPropertyListNameParsed = false;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case TokenTypes.Identifier:
                        if (!searchPropertyListNameParsed)
                        {
                            searchPropertyList.Name = ObjectName.GetObjectName(root.Tokens[i]).Name;
                            // The Id is allocated only once a name is read, so a statement without
                            // an identifier consumes no Id.
                            searchPropertyList.Id = GeneratingHelper.GetNextId(SqlTypes.SearchPropertyList);
                            searchPropertyListNameParsed = true;
                        }
                        else
                        {
                            // Each identifier after the first overwrites PrincipalName, so the
                            // last one wins.
                            searchPropertyList.PrincipalName = ObjectName.GetObjectName(root.Tokens[i]).Name;
                        }
                        break;
                    case TokenTypes.SchemedDbObject:
                        var parentPropertyListName = ObjectName.GetObjectName(root.Tokens[i]).Name;
                        // The schemed object names the list this one is based on. Resolving the
                        // link is left to the list object.
                        searchPropertyList.ResolveParentPropertyListLink(parentPropertyListName);
                        break;
                }
            }

            if (searchPropertyListNameParsed)
                source.DataObjectsStore.AddDataObject(searchPropertyList);
        }

        private void ParseAlterObject(NonterminalToken root)
        {
            // Built before the list lookup. For a drop, it carries only the Name that DropProperty
            // matches on.
            SearchProperty property = new SearchProperty(this.source.DataObjectsStore);

            // The first identifier found at the top level of the statement is taken as the list
            // name.
            Token token = root.FindTokenNonRecursive(new[] { TokenTypes.Identifier });
            string name = ObjectName.GetObjectName(token).Name;
            SearchPropertyList spl = source.DataObjectsStore.FindObject(SqlTypes.SearchPropertyList, name) as SearchPropertyList;

            if (spl == null)
                return;

            Token addDropToken = root.FindTokenNonRecursive(TokenTypes.Add, TokenTypes.Drop);
            // The single-quoted identifier supplies the property name for both add and drop.
            token = root.FindTokenNonRecursive(TokenTypes.SingleQuoteIdentifier);

            if (addDropToken == null || token == null)
                return;

            property.Name = StringHelper.ExtractQuoteString(token.Text);

            switch (addDropToken.Symbol.Index)
            {
                case TokenTypes.Add:
                    // Each PropertyId token under the add clause holds one setting. Its leftmost
                    // terminal picks the field and its rightmost terminal is the value. For
                    // example, an entry led by a PropertyIntId token and ending in 5 sets
                    // PropertyIntId to 5.
                    List<Token> setPropertyIdTokens = root.FindTokens(new int[] { TokenTypes.AddProperyClause }, new int[] { TokenTypes.PropertyId }, new int[0]);
                    foreach (NonterminalToken propertyIdToken in setPropertyIdTokens)
                    {
                        var value = propertyIdToken.RightmostTerminalNonComment.Text;
                        switch (propertyIdToken.LeftmostTerminalNonComment.Symbol.Index)
                        {
                            case TokenTypes.PropertySetGuid:
                                // If the Guid constructor rejects the unquoted text, the method
                                // returns before the property is added to the list.
                                try
                                {
                                    property.PropertySetGuid = new Guid(StringHelper.ExtractQuoteString(value));
                                }
                                catch (OverflowException)
                                {
                                    return;
                                }
                                catch (FormatException)
                                {
                                    return;
                                }
                                break;
                            case TokenTypes.PropertyIntId:
                                int propertyIntId;
                                // A non-numeric integer id also ends the method, and the list is
                                // left untouched.
                                if (!int.TryParse(value, out propertyIntId))
                                    return;
                                property.PropertyIntId = propertyIntId;
                                break;
                            case TokenTypes.PropertyDescFormat:
                                property.PropertyDescription = StringHelper.ExtractQuoteString(value);
                                break;
                        }
                    }
                    
                    // Added only after every setting parsed, so a partially read property is never
                    // stored.
                    spl.SearchProperties.Add(property);
                    break;
                case TokenTypes.Drop:
                    // The drop passes a property that holds only a name, so matching in
                    // DropProperty can rely on nothing else.
                    spl.DropProperty(property);
                    break;
            }
        }
    }
}
