using System;
using System.Collections.ObjectModel;

namespace SelsaRen.Common.SsisLoader
{
    ////<summary>
    ////Represents a collection of elements.
    ////</summary>
    public class ElementCollection
        : Collection<Element>
    {
        #region Private members
        //<summary>
        //Private member for the KeyNames property.
        //</summary>
        private readonly string[] keyNames;
        //<summary>
        //Private member for the Version property.
        //</summary>
        private readonly SsisVersion version;
        #endregion

        //<summary>
        //Initialize a new instance of the ElementCollection class.
        //</summary>
        internal ElementCollection(string[] keyNames, SsisVersion version)
        {
            // The array is stored as given, not copied, so later changes by the caller show
            // through KeyNames.
            this.keyNames = keyNames;
            this.version = version;
        }

        internal string[] KeyNames
        {
            get { return keyNames; }
        }

        internal SsisVersion Version
        {
            get { return version; }
        }
    }
}
