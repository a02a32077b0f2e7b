using SelsaRen.SourceControl.SC.Cache;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>
    /// Updates the shell with the provider provided database/list of objects to "stop listening" to, indicating 
    /// that the changes are made from VS side. This should prevent adding the objects to the list of changed 
    /// objects, which are considered a set of uncommitted changes.
    /// </summary>
    /// <param name="dbName">Database name of the Ssms provided database changes.</param>
    /// <param name="listOfModifiedObj">List of objects modified from our end.</param>
    public delegate void SetDbChanges(string dbName, List<NamedObject> listOfModifiedObj);
}
