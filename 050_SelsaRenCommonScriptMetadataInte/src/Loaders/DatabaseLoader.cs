/*
 * Reads filegroup definitions from CREATE DATABASE and ALTER DATABASE statements into FileGroup
 * objects in the object store. LoadObject treats any root that is not CREATE DATABASE as an ALTER.
 * The create path makes one filegroup for each database option that mentions FILEGROUP. The alter
 * path walks the body's tokens in order: ADD FILEGROUP creates a filegroup, and MODIFY FILEGROUP
 * changes read-only state, the store's default filegroup or filestream, or the name. Data space
 * type "FD" marks a filestream filegroup, and "FG" is checked when setting the default filegroup.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class DatabaseLoader : ILoader
    {
        protected MetadataSource m_source;
        public DatabaseLoader(MetadataSource source)
        {
            m_source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            if (root.Symbol.Index == (int)Nonterminals.create_database_statement)
            {
                ProcessCreateDatabase(root);
            }
            else
            {
                // Every root that is not CREATE DATABASE goes this way, and one without an
                // alter_database_body does nothing.
                ProcessAlterDatabase(root);
            }
        }

        private void ProcessAlterDatabase(NonterminalToken root)
        {
            Token tokenBody = root.FindToken((int) Nonterminals.alter_database_body, false);

            if (tokenBody == null)
            {
                return;
            }
            var body = tokenBody.AsNonterminal;

            // Keyword tokens are scanned by index so the tokens after ADD or MODIFY can be read
            // relative to them.
            for(int i=0; i<body.Tokens.Length;i++)
            {
                switch(body.Tokens[i].Symbol.Index)
                {
                    case (int) Terminals.add:
                        Token file = body.Tokens[i].GetNextToken();
                        // ADD followed by anything other than FILEGROUP, such as a file, is
                        // skipped, and the scan goes on with the next token.
                        if (file.Symbol.Index != (int) Terminals.filegroup)
                        {
                            continue;
                        }
                        FileGroup fileGroup = new FileGroup(m_source.DataObjectsStore);
                        fileGroup.Id = GeneratingHelper.GetNextId(SqlTypes.FileGroup);
                        Token nameToken = file.GetNextToken();
                        // A missing name, or a name equal to "primary" in any letter case, ends
                        // the whole alter pass, so later clauses in the same body are not read.
                        if (nameToken == null || nameToken.Symbol.Index != (int) Nonterminals.simple_name)
                        {
                            return;
                        }
                        var parserObjectName = ObjectName.GetObjectName(nameToken);
                        if (parserObjectName.Name.ToLower() == "primary")
                        {
                            return;
                        }
                        fileGroup.Name = parserObjectName.Name;

                        var nextToken = nameToken.GetNextToken();
                        if (nextToken != null && nextToken.Symbol.Index == (int) Terminals.contains)
                        {
                            // A filegroup that CONTAINS filestream data becomes the default only
                            // when the store has no default filestream yet, so the first one added
                            // is the one that takes it.
                            if (m_source.DataObjectsStore.GetDefaultFilestream() == null)
                            {
                                fileGroup.IsDefault = true;
                            }
                            fileGroup.DataSpaceType = "FD";
                        }
                        m_source.DataObjectsStore.AddDataObject(fileGroup);
                        break;
                    case (int) Terminals.modify:
                        if (body.Tokens[i].GetNextToken().Symbol.Index == (int)Terminals.filegroup)
                        {
                            // The filegroup name is looked up within the whole body, not from the
                            // position of this MODIFY token.
                            Token name = body.FindToken((int)Nonterminals.simple_name, false);
                            if (name != null)
                            {
                                FileGroup fg;
                                ObjectName objectName = ObjectName.GetObjectName(name);
                                fg = m_source.DataObjectsStore.FindObject(SqlTypes.FileGroup, objectName.Name) as FileGroup;
                                if (fg == null)
                                {
                                    // An unknown filegroup saves an error and ends the alter pass.
                                    m_source.DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Filegroup [{2}] not found.", SqlTypes.FileGroup, this, objectName.Name));
                                    return;
                                }
                                Token type = body.FindToken((int)Nonterminals.filegroup_updatability_option, false);
                                if (type == null || type.AsNonterminal == null)
                                {
                                    m_source.DataObjectsStore.SaveError(string.Format("Alter operation was ignored for object ({0}) {1}", SqlTypes.FileGroup, objectName.Name));
                                    return;
                                }
                                // The first non-comment child of the updatability option picks the
                                // change; READWRITE and READ_WRITE, and READONLY and READ_ONLY,
                                // are spelling variants that set the same flag.
                                var optionType = type.AsNonterminal.GetFirstChildSkipComments().Symbol.Index;
                                switch (optionType)
                                {
                                    case (int)Terminals.readwrite:
                                    case (int)Terminals.read_write:
                                        fg.IsReadOnly = false;
                                        break;
                                    case (int)Terminals.readonly_:
                                    case (int)Terminals.read_only:
                                        fg.IsReadOnly = true;
                                        break;
                                    case (int)Terminals.default_:
                                        // DEFAULT updates the store's default filegroup or default
                                        // filestream depending on the data space type; a filegroup
                                        // of any other type changes nothing.
                                        if (fg.DataSpaceType == "FG")
                                        {
                                            m_source.DataObjectsStore.SetDefaultFilegroup(fg.Name);
                                        }
                                        if (fg.DataSpaceType == "FD")
                                        {
                                            m_source.DataObjectsStore.SetDefaultFilestream(fg.Name);
                                        }
                                        break;
                                    case (int)Terminals.name:
                                        // For NAME, the new name is the option's last non-comment
                                        // child, and it is used only if that child is a
                                        // simple_name.
                                        Token newName = type.AsNonterminal.GetLastChildSkipComments();
                                        if (newName.Symbol.Index == (int)Nonterminals.simple_name)
                                        {
                                            fg.Name = ObjectName.GetObjectName(newName).Name;
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                }
            }
        }

        private void ProcessCreateDatabase(NonterminalToken root)
        {
            // Collects db_option nodes while looking through option lists, so every option in the
            // CREATE statement is checked.
            var dbOptions = root.FindTokens((int) Nonterminals.db_option, new[] {(int) Nonterminals.db_option_list, (int) Nonterminals.db_options}, null);
            foreach (NonterminalToken option in dbOptions)
            {
                // Options that do not contain FILEGROUP, such as plain file specifications,
                // produce no object.
                if (option.FindToken((int) Terminals.filegroup, false) == null)
                {
                    continue;
                }

                FileGroup fileGroup = new FileGroup(m_source.DataObjectsStore);
                // The id is taken before the name check, so an option without a name still uses up
                // an id even though it is skipped.
                fileGroup.Id = GeneratingHelper.GetNextId(SqlTypes.FileGroup);

                var nameToken = option.FindToken((int) Nonterminals.object_name, false);
                if (nameToken == null)
                {
                    continue;
                }

                var objectName = ObjectName.GetObjectName(nameToken);
                fileGroup.Name = objectName.Name;
                // DEFAULT and FILESTREAM are searched for anywhere in the option, and each one
                // sets its flag independently.
                if (option.FindToken((int) Terminals.default_) != null)
                {
                    fileGroup.IsDefault = true;
                }

                if (option.FindToken((int) Terminals.filestream) != null)
                {
                    fileGroup.DataSpaceType = "FD";
                }

                m_source.DataObjectsStore.AddDataObject(fileGroup);
            }
        }
    }
}
