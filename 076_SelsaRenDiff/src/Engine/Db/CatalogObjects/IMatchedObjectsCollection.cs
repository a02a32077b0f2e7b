using System.Collections;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Matched objects of one object class (or of all), reachable by key or by index.
    /// </summary>
    public interface IMatchedObjectsCollection : ICollection
    {
        ICollection AsICollection { get; }
        IDictionary AsIDictionary { get; }
        string Caption { get; set; }
        string CheckedAsXml { get; }
        bool CompareAll { get; set; }
        int CountCheckedAndDiffer { get; }
        int CountCheckedForComparison { get; }
        int CountCheckedForSynchronize { get; }
        int CountDiffer { get; }
        int CountEqual { get; }
        int CountMasterOnly { get; }
        int CountNotEqual { get; }
        int CountTargetOnly { get; }
        bool HasObjectsToCompare { get; }
        bool HasObjectsToSynchronize { get; }
        IMatchedObject this[string key] { get; set; }
        IMatchedObject this[int key] { get; set; }
        bool Loaded { get; }
        SqlObjClass ObjectClass { get; set; }
        bool Add(IMatchedObject obj);
        void Clear();
        bool Compare();
        bool Contains(string key);
        bool Contains(string type, string owner, string name);
        bool Contains(string owner, string name);
        void Exclude(string[] regExps);
        void Include(string[] regExps);
        bool Reload();
        bool ResetCheckedForComparison();
        bool SetCheck(bool check);
        bool SetCheck(string owner, string name, bool check);
        bool SetCheckForSynchronize(bool check);
        void UpdateSelection(string checkedAsXml, bool ignoreNewObjects);
    }
}
