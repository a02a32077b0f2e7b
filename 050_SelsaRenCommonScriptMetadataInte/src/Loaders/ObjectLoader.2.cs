using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Explain what value represents metadata object id
    /// </summary>
    internal abstract class ObjectLoader : ILoader
    {
        #region Fields (1)
        private MetadataSource m_source;
        #endregion Fields 

        #region Methods (7)

        #region Public Methods (2)
        public abstract void LoadObject(NonterminalToken root);
        #endregion Public Methods 

        #region Protected Methods (6)
        protected ObjectLoader(MetadataSource source)
        {
            Source = source;
        }
        #endregion Protected Methods 

        #region Internal Methods (3)

        /// <summary>
        /// Gets the next id.
        /// </summary>
        /// <returns></returns>
        virtual public int GetNextId()
        {
            return GeneratingHelper.GetNextId(SqlTypes.Object);
        }

        /// <summary>
        /// This is the text on top of CREATE line,
        /// technical comment is one but one comment before, and which is validated by existing of "@@objectName:" word.
        /// </summary>
        /// <param name="statementToken"></param>
        internal static void ProcessTechnicalComment(NonterminalToken statementToken, ref ObjectName objectName)
        {
            CommentToken cmttoken = statementToken.LeftmostTerminal as CommentToken;
            if (cmttoken != null)
            {
                string text = cmttoken.Text;
                if (text.StartsWith("/*@@objectName:"))
                {
                    text = text.Remove(0, "/*@@objectName:".Length);
                    text = text.Remove(text.Length - 2, 2); // Remove the closing sequence ended by Star, not a Slash

                    // Patch for "nested" multi-line comments
                    text = text.Replace("$]*", "/*").Replace("*]$", "*/");

                    ObjectName dboName = new ObjectName(text);

                    // Wrong definition in technical comment
                    if (dboName.DatabaseName != String.Empty)
                    {
                        dboName.SchemaName = dboName.DatabaseName;
                        dboName.DatabaseName = String.Empty;
                    }

                    objectName.Name = dboName.Name;
                    objectName.SchemaName = dboName.SchemaName;
                }
            }
        }
        #endregion Internal Methods 
        #endregion Methods 
        protected MetadataSource Source
        {
            get { return m_source; }
            set { m_source = value; }
        }
    }
}
