/*
 * Turns CREATE and ALTER statements for roles, application roles and users from the parse tree
 * into Principal and RoleMember objects in the source's DataObjectsStore. LoadObject switches on
 * the statement's root symbol and calls one create or alter method. Create methods build a new
 * Principal with defaults, namely a type code and a dbo owner or schema, fill it from child tokens
 * and add it. Alter methods look up an existing principal by name and record an error in the store
 * when none is found. Otherwise they change it in place or add or remove role members. Default
 * languages are resolved through LanguagesHelper's lookup tables.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class PrincipalLoader : ILoader
    {
        /// <summary>
        /// Supplies the DataObjectsStore that every created, altered and removed object goes
        /// through, and the string comparison used when dropping role members.
        /// </summary>
        private readonly MetadataSource m_source;

        public PrincipalLoader(MetadataSource source)
        {
            m_source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            // Only the six statement kinds below are handled; any other root symbol leaves the
            // store unchanged.
            switch (root.Symbol.Index)
            {
                case (int)SqlConstants.TSQL_CREATE_ROLE_ID:
                case (int)SqlConstants.TSQL_CREATE_APPLICATION_ROLE_ID:
                    CreateRoleObject(root);
                    break;

                case (int)SqlConstants.TSQL_ALTER_ROLE_ID:
                case (int)SqlConstants.TSQL_ALTER_APPLICATION_ROLE_ID:
                    AlterRoleObject(root);
                    break;

                case (int)SqlConstants.TSQL_CREATE_USER_ID:
                    CreateUserObject(root);
                    break;
                   
                case (int)SqlConstants.TSQL_ALTER_USER_ID:
                    AlterUserObject(root);
                    break;
            }
        }

        #region Private Static Methods

        /// <summary>
        /// Classifies an OBJECT_NAME by the non-comment token before it. After USER it is the
        /// user's own name, and after an equals sign it sets SchemaName. Any other predecessor
        /// leaves the user unchanged.
        /// </summary>
        private static void ParseObjectNameInCreateUserStatement(Principal user, int i, NonterminalToken root)
        {
            ObjectName obName;
            switch (root.Tokens[i].PreviousNonComment().Symbol.Index)
            {
                case (int)SqlConstants.USER_ID:
                    obName = ObjectName.GetObjectName(root.Tokens[i]);
                    if (obName != null)
                    {
                        user.Name = obName.Name;
                    }
                                                       
                    break;
                case (int)SqlConstants.EQUALS_ID:
                    user.SchemaName = ObjectName.GetObjectName(root.Tokens[i]).Name;
                    break;
            }
        }

        /// <summary>
        /// Returns a language name, or null when the expression does not resolve to one; the cases
        /// below decide which.
        /// </summary>
        private static string GetLanguageNameFromExpression(NonterminalToken expression)
        {
            //select id,lcid,alias,dateformat from syslanguages
            string ret = null;
            int numberOfValues = 0;
            foreach (TerminalToken token in ParsedTreeHelper.FindAllTerminals(expression))
            {
                if (token is CommentToken)
                    continue;
                string name;
                switch (token.Symbol.Index)
                {
                    //String type columns ( name,,alias,dateformat)
                    case (int)SqlConstants.QUOTED_IDENTIFIER_ID:
                        // A quoted identifier is unquoted and matched against the alias table
                        // before the language-name table. An unmatched string returns null at
                        // once, without looking at later tokens.
                        string aliasOrLanguage = token.Text.UnquoteObjectName();
                        if (LanguagesHelper.LanguagesByAlias.TryGetValue(aliasOrLanguage, out name))
                        {
                            return name;
                        }
                        if (LanguagesHelper.Languages.TryGetValue(aliasOrLanguage, out name))
                        {
                            return name;
                        }
                        return null;
                        // Int type columns (id,lcid)
                    case (int)SqlConstants.NUMBER_ID:
                        int id;
                        // A number is parsed with the invariant culture and returns at once on a
                        // match in LanguagesById. An unparsable or unknown number falls through
                        // and is counted like any other token.
                        if (int.TryParse(token.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out id)
                            && LanguagesHelper.LanguagesById.TryGetValue(id, out name))
                        {
                            return name;
                        }
                        break;
                }
                // Every non-comment terminal that did not return is counted, and the second one
                // gives null. So only one unmatched token is tolerated before a match, and a lone
                // unmatched token ends in the null returned after the loop.
                numberOfValues++;
                if (numberOfValues > 1)
                {
                    // we don't want to support cases like:
                    //   default_language = SELECT lcid, alias FROM syslanguages WHERE name = 'English',
                    return null;
                }
            }
            return ret;
        }

        private static void ParseDefaultLanguageOption(NonterminalToken optionToken, Principal user)
        {
            // Only a direct EXPRESSION child is used; without one the default language is cleared
            // to null rather than left as it was.
            NonterminalToken expression =
                optionToken.FindTokenNonRecursive((int)SqlConstants.EXPRESSION_ID) as NonterminalToken;
            user.DefaultLanguageName = expression != null ? GetLanguageNameFromExpression(expression) : null;
        }

        #endregion

        #region Private Methods

        private void CreateRoleObject(NonterminalToken root)
        {
            // Role ids come from GeneratingHelper.GetNextId keyed by SqlTypes.Role, while new
            // users use SqlTypes.Principal.
            var role = new Principal(this.m_source.DataObjectsStore);

            role.Id = GeneratingHelper.GetNextId(SqlTypes.Role);

            // CREATE ROLE gets type R with owner dbo, and CREATE APPLICATION ROLE gets type A with
            // schema dbo. These defaults hold unless a trailing identifier overrides them below.
            if (root.Symbol.Index == (int)SqlConstants.TSQL_CREATE_ROLE_ID)
            {
                role.PrincipalType = "R";
                role.OwningPrincipalName = "dbo";
            }
            else
            {
                role.PrincipalType = "A";
                role.SchemaName = "dbo";
            }

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (int)SqlConstants.IDENTIFIER_ID)
                {
                    // An identifier right after the ROLE keyword is the role name; if it cannot be
                    // resolved, the method returns without adding anything.
                    if (ParsedTreeHelper.GetPreviousToken(root.Tokens[i]).Symbol.Index == (int)SqlConstants.ROLE_ID)
                    {

                        ObjectName roleName = ObjectName.GetObjectName(root.Tokens[i]);
                        if (roleName != null)
                        {
                            role.Name = roleName.Name;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {

                        // Any other identifier counts only if it is the statement's last
                        // non-comment child. It then becomes the owner for CREATE ROLE and the
                        // schema for an application role.
                        var lastChild = root.GetLastChildSkipComments();
                        if (lastChild.Equals(root.Tokens[i]))
                        {
                            var ownershipOf = ObjectName.GetObjectName(lastChild);
                            if (root.Symbol.Index == (int)SqlConstants.TSQL_CREATE_ROLE_ID)
                            {
                                role.OwningPrincipalName = ownershipOf.Name;
                            }
                            else
                            {
                                role.SchemaName = ownershipOf.Name;
                            }
                        }
                    }
                }
            }

            // The role is added even when no identifier followed ROLE, in which case its name
            // stays unset.
            m_source.DataObjectsStore.AddDataObject(role);
        }

        private void AlterRoleObject(NonterminalToken root)
        {
            Principal principal = null;
            // Only the first identifier is examined, because the loop stops after it whether the
            // lookup succeeds or fails. The lookup uses SqlTypes.User; a miss is recorded with
            // SaveError and the statement is then ignored.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (int)SqlConstants.IDENTIFIER_ID)
                {
                    var principalName = ObjectName.GetObjectName(root.Tokens[i]);
                    principal = this.m_source.DataObjectsStore.FindObject(SqlTypes.User, principalName.Name) as Principal;
                    if (principal != null)
                    {
                        break;
                    }
                    m_source.DataObjectsStore.SaveError(
                        string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’",
                        SqlTypes.Role,
                        principalName.SchemaName,
                        principalName.Name));
                    break;
                }
            }

            // Alter Role Statement
            if (principal != null)
            {
                if (root.Symbol.Index == (int)SqlConstants.TSQL_ALTER_ROLE_ID)
                {
                    // ALTER ROLE role_name WITH NAME = new_role_name 
                    // ALTER ROLE role_name {ADD | DROP} MEMBER database_principal 

                    var identifiers = root.FindTokens((int)SqlConstants.IDENTIFIER_ID);
                    // The second IDENTIFIER found is taken as the new name or the member; with
                    // fewer than two, or an unresolvable name, nothing changes.
                    if (identifiers.Count > 1 && identifiers[1] != null)
                    {
                        var principalName =ObjectName.GetObjectName(identifiers[1]);
                        if (principalName == null)
                            return;

                        // The first direct NAME, ADD or DROP child picks the action; without one
                        // the statement is ignored.
                        Token options = root.FindTokenNonRecursive((int)SqlConstants.NAME_ID,
                                                                   (int)SqlConstants.ADD_ID,
                                                                   (int)SqlConstants.DROP_ID);

                        if (options == null)
                            return;

                        switch (options.Symbol.Index)
                        {
                            case (int)SqlConstants.ADD_ID:
                                // Name is set to the role's name, the same key the DROP branch
                                // passes to FindAllObjects.
                                var member = new RoleMember(m_source.DataObjectsStore);
                                member.RolePrincipalName = principal.Name;
                                member.MemberPrincipalName = principalName.Name;
                                member.Id = GeneratingHelper.GetNextId(SqlTypes.RoleMember);
                                member.Name = member.RolePrincipalName;
                                m_source.DataObjectsStore.AddDataObject(member);
                                break;
                            case (int)SqlConstants.DROP_ID:
                                // Removes only the first member of this role whose member name
                                // matches under the source's EqualsString comparison; no match
                                // changes nothing.
                                foreach (RoleMember roleMemberToDel in m_source.DataObjectsStore.FindAllObjects(SqlTypes.RoleMember, principal.Name))
                                {
                                    if (m_source.EqualsString(roleMemberToDel.MemberPrincipalName, principalName.Name))
                                    {
                                        m_source.DataObjectsStore.RemoveDataObject(roleMemberToDel); 
                                        break;
                                    }
                                }
                                break;
                            case (int)SqlConstants.NAME_ID:
                                // NAME renames the existing principal object in place rather than
                                // creating a new one.
                                principal.Name = principalName.Name;
                                break;
                        }
                    }

                }

                // Both root-symbol checks run, but a root can match only one of them, so at most
                // one branch acts.
                if (root.Symbol.Index == (int)SqlConstants.TSQL_ALTER_APPLICATION_ROLE_ID)
                {
                    // ALTER APPLICATION ROLE application_role_name WITH <set_item> [ ,... n ] 

                    var ids = new List<int>();
                    ids.Add((int)SqlConstants.ALTER_APPLICATION_ROLE_WITH_OPTION_LIST_ID);
                    var options = ParsedTreeHelper.FindTokens(
                        root,
                        (int)SqlConstants.ALTER_APPLICATION_ROLE_WITH_OPTION_ID,
                        ids);
                    foreach (var optionToken in options)
                    {
                        // Each option's first non-comment child names the setting, and its last
                        // non-comment child holds the value.
                        var option = optionToken.AsNonterminal.GetFirstChildSkipComments();
                        var valueToken = optionToken.AsNonterminal.GetLastChildSkipComments();

                        switch (option.Symbol.Index)
                        {
                            case (int)SqlConstants.NAME_ID:
                                var objectName = ObjectName.GetObjectName(valueToken);
                                if (objectName != null)
                                {
                                    principal.Name = objectName.Name;
                                }
                                break;
                            case (int)SqlConstants.SCHEMA_ID:
                                principal.SchemaName = ObjectName.GetObjectName(valueToken).Name;
                                break;
                        }
                    }

                }
            }
        }

        private void CreateUserObject(NonterminalToken root)
        {
            bool add = true;
            var user = new Principal(this.m_source.DataObjectsStore);

            // User ids use GeneratingHelper.GetNextId with SqlTypes.Principal. Every new user
            // starts as type S in schema dbo until the tokens below change that.
            user.Id = GeneratingHelper.GetNextId(SqlTypes.Principal);
            user.PrincipalType = "S";
            user.SchemaName = "dbo";

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                // Child tokens are handled in order, so a later token can override an earlier one;
                // for example, an object name after an equals sign replaces the default schema.
                switch (root.Tokens[i].Symbol.Index)
                {
                    case (int)SqlConstants.OBJECT_NAME_ID:
                        ParseObjectNameInCreateUserStatement(user, i, root);
                        break;
                    case (int)SqlConstants.IDENTIFIED_VALUES_ID:
                        // ParseUserForOptions returns true on each of its paths, so add stays true
                        // here.
                        add = ParseUserForOptions(root.Tokens[i].AsNonterminal, user);
                        break;
                    case (int)SqlConstants.WITHOUT_ID:
                        user.AuthenticationType = 2;
                        break;
                    case (int)SqlConstants.TSQL_CREATE_USER_OPTION_ID: 
                        // The option list sets AuthenticationType to the value WITHOUT uses only
                        // while it is still negative, so a non-negative value set earlier is kept.
                        if (user.AuthenticationType < 0)
                        {
                            user.AuthenticationType = 2;
                        }
                        ParseUserOptionList(root.Tokens[i].AsNonterminal, user);
                        break;
                }
            }
            if (add)
            {
                this.m_source.DataObjectsStore.AddDataObject(user);
            }
        }

        private void ParseUserOptionList(NonterminalToken optionsToken, Principal user)
        {
            // Collects USER_OPTION nodes, with the create-user option id passed as FindTokens' id
            // list, and converts them to nonterminals.
            NonterminalToken[] options = optionsToken.FindTokens(new [] {(int)SqlConstants.USER_OPTION_ID,},
                                                                 new[]
                                                                     {
                                                                         (int)SqlConstants.TSQL_CREATE_USER_OPTION_ID
                                                                     }, null).ConvertAll(t => t.AsNonterminal).ToArray();
            foreach (NonterminalToken option in options)
            {
                // Options are recognised by their first non-comment token; unrecognised ones are
                // skipped.
                switch (option.FirstTokenNonComment.Symbol.Index)
                {
                    case (int)SqlConstants.DEFAULT_LANGUAGE_ID:
                        ParseDefaultLanguageOption(option, user);
                        break;
                    case (int)SqlConstants.SCHEMA_ID:
                        Token objNameToken = option.FindTokenNonRecursive((int)SqlConstants.IDENTIFIER_ID);
                        // A SCHEMA option without a direct identifier child leaves the schema
                        // unchanged.
                        if (objNameToken == null)
                            break;
                        user.SchemaName = ObjectName.GetObjectName(objNameToken).Name;
                        break;
                    case (int)SqlConstants.ALLOW_ENCRYPTED_VALUE_MODIFICATION_ID:
                        Token simpleOnOffListToken = option.FindTokenNonRecursive((int)SqlConstants.SIMPLE_ON_OFF_LIST_ID);
                        if (simpleOnOffListToken != null)
                            user.AllowEncryptedValueModifications = string.Compare(simpleOnOffListToken.Text, "ON", StringComparison.OrdinalIgnoreCase) == 0;
                        break;
                }
            }
        }

        private static bool ParseUserForOptions(NonterminalToken optionsRoot, Principal user)
        {
            // AuthenticationType is reset to Default first, so a node with no name token still
            // leaves the user with Default.
            user.AuthenticationType = (int) UserAuthenticationType.Default;
            Token userNameToken = optionsRoot.FindToken((int) SqlConstants.OBJECT_NAME_ID, false);

            if (userNameToken == null)
                return true;
                
            var userName = ObjectName.GetObjectName(userNameToken);
            // LOGIN sets the login name and SQLServer authentication and ends the scan.
            // CERTIFICATE and ASYMMETRIC_KEY only set the login name and principal type, so
            // whichever comes later wins.
            for (int i = 0; i < optionsRoot.Tokens.Length; i++)
            {
                if (optionsRoot.Tokens[i].Symbol.Index == (int)SqlConstants.LOGIN_ID)
                {
                    user.LoginName = userName.Name;
                    user.AuthenticationType = (int)UserAuthenticationType.SQLServer;
                    break;
                }
                if (optionsRoot.Tokens[i].Symbol.Index == (int)SqlConstants.CERTIFICATE_ID)
                {
                    user.LoginName = userName.Name;
                    user.PrincipalType = "C"; //(C)ertificate mapped user
                }

                if (optionsRoot.Tokens[i].Symbol.Index == (int)SqlConstants.ASYMMETRIC_KEY_ID)
                {
                    user.LoginName = userName.Name;
                    user.PrincipalType = "K"; //(K)ey mapped user
                }
            }
            return true;
        }

        private void AlterUserObject(NonterminalToken root)
        {
            Principal user = null;
            // As in AlterRoleObject, only the first OBJECT_NAME child is tried; a missing user is
            // reported through SaveError and nothing else happens.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (int)SqlConstants.OBJECT_NAME_ID)
                {
                    var userName = ObjectName.GetObjectName(root.Tokens[i]);
                    user = this.m_source.DataObjectsStore.FindObject(SqlTypes.User, userName.Name) as Principal;
                    if (user != null)
                    {
                        break;
                    }
                    m_source.DataObjectsStore.SaveError(
                        string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’",
                        SqlTypes.User,
                        userName.SchemaName,
                        userName.Name));
                    break;
                }
            }

            // Alter User Statement
            if (user != null)
            {
                var ids = new List<int>();
                ids.Add((int)SqlConstants.ALTER_USER_WITH_OPTION_LIST_ID);
                var options = ParsedTreeHelper.FindTokens(
                    root,
                    (int)SqlConstants.ALTER_USER_WITH_OPTION_ID,
                    ids);
                foreach (var optionToken in options)
                {
                    var option = optionToken.AsNonterminal.GetFirstChildSkipComments();
                    // The last non-comment child of every option is resolved as an object name up
                    // front, whichever option it is; only the NAME case checks it for null before
                    // use.
                    var objectName = ObjectName.GetObjectName(optionToken.AsNonterminal.GetLastChildSkipComments());

                    switch (option.Symbol.Index)
                    {
                        case (int)SqlConstants.NAME_ID:
                            if (objectName != null)
                            {
                                user.Name = objectName.Name;
                            }
                            break;
                        case (int)SqlConstants.SCHEMA_ID:
                            user.SchemaName = objectName.Name;
                            break;
                        case (int)SqlConstants.LOGIN_ID:
                            user.LoginName = objectName.Name;
                            break;
                        case (int)SqlConstants.DEFAULT_LANGUAGE_ID:
                            // DEFAULT_LANGUAGE ignores that resolved name and re-reads the
                            // option's expression instead, clearing the language when no
                            // expression is present.
                            ParseDefaultLanguageOption(optionToken.AsNonterminal, user);
                            break;
                    }
                }
            }
        }


        #endregion
    }
}
