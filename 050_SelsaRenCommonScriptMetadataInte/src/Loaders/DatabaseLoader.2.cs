/*
 * Reads filegroup metadata out of CREATE DATABASE and ALTER DATABASE parse trees. For a create,
 * each filegroup node holding the FILEGROUP keyword and a name becomes a stored FileGroup; it is
 * flagged default on DEFAULT and given data space type "FD" on FILESTREAM. For an alter, the
 * children of the alter_database_option found in the tree are walked. ADD FILEGROUP stores a new
 * FileGroup, and MODIFY FILEGROUP changes one already in the store: its read-only state, default
 * status or name.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Properties;
using System;
using static SelsaRen.Common.ScriptMetadata.grammar;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	internal class DatabaseLoader : ILoader
	{
		protected MetadataSource source;

		public DatabaseLoader(MetadataSource source)
		{
			this.source = source;
		}

		public void LoadObject(NonterminalToken root)
		{
			// Any root that is not create_database_option_list_or_attach is treated as an ALTER
			// DATABASE.
			if (root.Symbol.Index == (int)symbols.create_database_option_list_or_attach)
				ProcessCreateDatabase(root);
			else
				ProcessAlterDatabase(root);
		}

		private void ProcessCreateDatabase(NonterminalToken root)
		{
			var fileGroups = ParsedTreeHelper.FindTokens(root, (int)symbols.filegroup, new int[] { (int)symbols.filestream_opt, (int)symbols.containment_filestream_opt }, null);

			foreach (NonterminalToken item in fileGroups)
			{
				// Filegroup nodes without the FILEGROUP keyword are skipped.
				if (ParsedTreeHelper.FindToken(item, (int)symbols.FILEGROUP, false) != null)
				{
					FileGroup fileGroup = new FileGroup(source.DataObjectsStore);
					fileGroup.Id = GeneratingHelper.GetNextId(SqlTypes.FileGroup);

					Token name = ParsedTreeHelper.FindToken(item, (int)symbols.parent_name, false);
					// A filegroup with no parent_name is not stored, although an id has already
					// been taken for it.
					if (name != null)
					{
						ObjectName objectName = ObjectName.GetObjectName(name);
						fileGroup.Name = objectName.Name;

						if (ParsedTreeHelper.FindToken(item, (int)symbols.DEFAULT) != null)
						{
							fileGroup.IsDefault = true;
						}

						if (ParsedTreeHelper.FindToken(item, (int)symbols.FILESTREAM) != null)
						{
							fileGroup.DataSpaceType = "FD";
						}

						source.DataObjectsStore.AddDataObject(fileGroup);
					}
				}
			}
		}

		private void ProcessAlterDatabase(NonterminalToken root)
		{
			Token optionToken = ParsedTreeHelper.FindToken(root, (int)symbols.alter_database_option, false);

			if (optionToken != null)
			{
				NonterminalToken optionNonterminalToken = optionToken.AsNonterminal;

				// Only ADD and MODIFY children are acted on; all others pass through the switch
				// unchanged.
				for (int i = 0; i < optionNonterminalToken.Tokens.Length; i++)
				{
					switch (optionNonterminalToken.Tokens[i].Symbol.Index)
					{
						// altar_database_add_option => ADD => alter_database_add_file_group 'FILEGROUP', CONTAINS FILESTREAM
						case (int)symbols.ADD:
							Token nextToken = ParsedTreeHelper.GetNextToken(optionNonterminalToken.Tokens[i]);

							// ADD followed by anything other than FILEGROUP, such as ADD FILE,
							// moves on to the next child.
							if (nextToken.Symbol.Index != (int)symbols.FILEGROUP)
								continue;

							FileGroup fileGroup = new FileGroup(source.DataObjectsStore);
							fileGroup.Id = GeneratingHelper.GetNextId(SqlTypes.FileGroup);

							Token qname = ParsedTreeHelper.GetNextToken(nextToken);
							// The name must be an id right after FILEGROUP. If it is not, or if it
							// equals PRIMARY in any letter case (so "Primary" too), the whole
							// method returns and no later child is processed.
							if (qname != null && qname.Symbol.Index == (int)symbols.id)
							{
								ObjectName objectName = ObjectName.GetObjectName(qname);
								// can't add new fillegroup with name PRIMARY
								if (objectName.Name.ToLower() == "primary")
									return;
								fileGroup.Name = objectName.Name;
							}
							else
								return;

							Token fileStreamToken = ParsedTreeHelper.GetNextToken(qname);

							// CONTAINS after the name marks a filestream group. The group also
							// becomes the default when the store has no default filestream yet, so
							// the first one added this way is the default.
							if (fileStreamToken != null && fileStreamToken.Symbol.Index == (int)symbols.CONTAINS)
							{
								// when database create default fillegroup is not filestream
								if (source.DataObjectsStore.GetDefaultFilestream() == null)
								{
									// because filegroup already add for default == false
									fileGroup.IsDefault = true;
								}
								fileGroup.DataSpaceType = "FD";
							}

							source.DataObjectsStore.AddDataObject(fileGroup);

							// This ends only the switch; the loop goes on to later children.
							break;
						case (int)symbols.MODIFY:
							// altar_database_add_option => MODIFY => alter_database_add_file_group => 'FILEGROUP' => FILESTREAM
							// this case mean that this MODIFY statement is MODIFY FILEGROUP
							if (ParsedTreeHelper.GetNextToken(optionNonterminalToken.Tokens[i]).Symbol.Index == (int)symbols.FILEGROUP)
							{
								// set name value
								Token modifyFileGroupOptionFileGroupNameToken = ParsedTreeHelper.FindToken(
									optionNonterminalToken, (int)symbols.id, false);
								// The filegroup name is the first id anywhere under the option,
								// not necessarily the token right after FILEGROUP.
								if (modifyFileGroupOptionFileGroupNameToken != null)
								{
									ObjectName modifyFileGroupOptionFileGroupNameObject = ObjectName.GetObjectName(modifyFileGroupOptionFileGroupNameToken);
									// The lookup is by name only; an unknown filegroup saves an
									// error and stops processing of this statement.
									FileGroup finded = source.DataObjectsStore.FindObject(SqlTypes.FileGroup, modifyFileGroupOptionFileGroupNameObject.Name) as FileGroup;
									// can't modify a file group that is not loaded
									if (finded == null)
									{
										source.DataObjectsStore.SaveError(Resources.IgnoreObjectFilegroupNotFound, SqlTypes.FileGroup, this, modifyFileGroupOptionFileGroupNameObject.Name);
										return;
									}

									Token modifyFileGroupOptionToken = ParsedTreeHelper.FindToken(optionNonterminalToken, (int)symbols.alter_database_filestream_name, false);
									if (modifyFileGroupOptionToken.AsNonterminal == null)
									{
										source.DataObjectsStore.SaveError(Resources.IgnoreAlterObject, SqlTypes.FileGroup, modifyFileGroupOptionFileGroupNameObject.Name);
									}
									// The first non-comment child of
									// alter_database_filestream_name picks the change; both
									// spellings of read-write and of read-only are accepted.
									switch (ParsedTreeHelper.GetFirstChildSkipComments(modifyFileGroupOptionToken.AsNonterminal).Symbol.Index)
									{
										// alter_database_filestream_name => filegroup_update_option => READWRITE
										case (int)symbols.READWRITE:
										// alter_database_filestream_name => filegroup_update_option => READ_WRITE
										case (int)symbols.READ_WRITE:
											finded.IsReadOnly = false;
											break;
										// alter_database_filestream_name => filegroup_update_option => READONLY
										case (int)symbols.READONLY:
										// alter_database_filestream_name => filegroup_update_option => READ_ONLY
										case (int)symbols.READ_ONLY:
											finded.IsReadOnly = true;
											break;
										// alter_database_filestream_name => filegroup_update_option => DEFAULT
										case (int)symbols.DEFAULT:
											// DEFAULT moves the store's default filegroup or
											// default filestream, depending on the group's data
											// space type; other types change nothing.
											if (finded.DataSpaceType == "FG")
											{
												source.DataObjectsStore.SetDefaultFilegroup(finded.Name);
											}

											if (finded.DataSpaceType == "FD")
											{
												source.DataObjectsStore.SetDefaultFilestream(finded.Name);
											}
											break;
										// alter_database_filestream_name => filegroup_updatable_name => 'NAME = ' => id
										case (int)symbols.NAME:
											// For NAME = newName, the last non-comment child is
											// the new name. It is applied only when that child is
											// an id, and it renames the stored object in place.
											Token modifyFileGroupNewNameToken = ParsedTreeHelper.GetLastChildSkipComments(modifyFileGroupOptionToken.AsNonterminal);
											if (modifyFileGroupNewNameToken.Symbol.Index == (int)symbols.id)
											{
												finded.Name = ObjectName.GetObjectName(modifyFileGroupNewNameToken).Name;
											}

											break;
										default:
											break;
									}
								}
							}
							break;
					}
				}
			}
		}
	}
}
