/*
 * Abstract base for loaders that keep their MetadataSource in a protected property and take ids
 * from the general Object sequence unless a subclass overrides GetNextId. Its static helper lets a
 * leading technical comment replace an object's name and schema.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal abstract class ObjectLoader : ILoader
    {
        MetadataSource m_source;

        protected MetadataSource Source
        {
            get { return m_source; }
            set { m_source = value; }
        }

        protected ObjectLoader(MetadataSource source)
        {
            Source = source;
        }

        public virtual int GetNextId()
        {
            return GeneratingHelper.GetNextId(SqlTypes.Object);
        }

        public abstract void LoadObject(NonterminalToken root);

        internal static void ProcessTechnicalComment(NonterminalToken statementToken,ref ObjectName objectName)
        {
            // Only a comment that is the statement's leftmost terminal is considered.
            CommentToken commentToken = statementToken.LeftmostTerminal as CommentToken;

            if (commentToken != null)
            {
                string txt = commentToken.Text;

                if (txt.StartsWith("/*@@objectName:"))
                {
                    txt = txt.Remove(0, 15);
                    txt = txt.Remove(txt.Length - 2, 2);
                    txt = txt.Replace("$]*", "/*").Replace("*]$", "*/");
                    
                    ObjectName objName = new ObjectName(txt);
                    // When the parsed name has a database part, every part moves up one level: the
                    // database part becomes the schema.
                    if (objName.DatabaseName != string.Empty)
                    {
                        objName.SchemaName = objName.DatabaseName;
                        objName.DatabaseName = string.Empty;
                    }

                    objectName.Name = objName.Name;
                    objectName.SchemaName = objName.SchemaName;
                }
            }
        }
    }
}
