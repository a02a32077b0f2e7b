using System.Collections.Generic;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents 2012 Full Text Stop List
    /// </summary>
    public class Sql2012FullTextStopList : Sql2008FullTextStopList
    {
        #region Constructor

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012FullTextStopList()
        {
        }

        #endregion Constructor

        #region Property overrides

        #endregion Property overrides

        #region Method overrides

        #endregion Method overrides

        /// <summary>
        /// Stop words loaded into this list are created as 2012 stop words, keeping children on the
        /// same version as the list.
        /// </summary>
        internal override Sql2008StopWord CreateStopWord() => new Sql2012StopWord();
    }
}
