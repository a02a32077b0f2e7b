namespace SelsaRen.DataDiff.Engine.Model
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.UI;

    /// <summary>
    /// Matched objects of one object class, reachable by key or by index.
    /// </summary>
    public interface IMatchedObjectsCollection : ICollection
    {
        /// <summary>
        /// Returns this collection as ICollection.
        /// </summary>
        ICollection AsICollection { get; }

        /// <summary>
        /// Returns this collection as IDictionary.
        /// </summary>
        IDictionary AsIDictionary { get; }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        string Caption { get; set;}

        /// <summary>
        /// Gets or sets the checked objects as XML.
        /// </summary>
        /// <value>The checked objects as XML.</value>
        string CheckedAsXml { get; set;}

        /// <summary>
        /// Gets or sets a value indicating whether [compare all].
        /// </summary>
        /// <value><c>true</c> if [compare all]; otherwise, <c>false</c>.</value>
        bool CompareAll { get; set;}

        /// <summary>
        /// Gets the number of differing and checked for comparison objects.
        /// </summary>
        /// <value>The count checked and differ.</value>
        int CountCheckedAndDiffer { get;}

        /// <summary>
        /// Gets the count checked for comparison.
        /// </summary>
        /// <value>The count checked for comparison.</value>
        int CountCheckedForComparison { get;}

        /// <summary>
        /// Gets the count checked for synchronize.
        /// </summary>
        /// <value>The count checked for synchronize.</value>
        int CountCheckedForSynchronize { get;}

        /// <summary>
        /// Gets the number of differing objects.
        /// </summary>
        /// <value>The count differ.</value>
        int CountDiffer { get;}

        /// <summary>
        /// Gets the number of comparable and identical objects.
        /// </summary>
        /// <value>The count equal.</value>
        int CountEqual { get;}

        /// <summary>
        /// Gets the number of objects that are in <see cref="MasterDestination"/> collection and <b>not</b> in <see cref="TargetSource"/> collection.
        /// </summary>
        /// <value>The count master only.</value>
        int CountMasterOnly { get;}

        /// <summary>
        /// Gets the number of differing objects.
        /// </summary>
        /// <value>The count not equal.</value>
        int CountNotEqual { get;}

        /// <summary>
        /// Gets the number of objects that are <b>not</b> in <see cref="MasterDestination"/> collection and are in <see cref="TargetSource"/> collection.
        /// </summary>
        /// <value>The count target only.</value>
        int CountTargetOnly { get;}

        /// <summary>
        /// Gets a value indicating whether the collection holds objects to compare.
        /// </summary>
        bool HasObjectsToCompare { get; }

        /// <summary>
        /// Gets a value indicating whether the collection holds objects to synchronize.
        /// </summary>
        bool HasObjectsToSynchronize { get; }

        /// <summary>
        /// Gets the <see cref="IMatchedObject"/> with the specified key.
        /// </summary>
        IMatchedObject this[string key] { get; set;}

        /// <summary>
        /// Gets the <see cref="IMatchedObject"/> with the specified key.
        /// </summary>
        IMatchedObject this[int key] { get;set;}

        /// <summary>
        /// Gets a value indicating whether this <see cref="IMatchedObjectsCollection"/> is loaded.
        /// </summary>
        /// <value><c>true</c> if loaded; otherwise, <c>false</c>.</value>
        bool Loaded { get; }

        /// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        SqlObjClass ObjectClass { get; set; }

        /// <value>The unmapped objects1.</value>
        List<ISqlObject> UnmappedObjects1 { get; }

        /// <value>The unmapped objects2.</value>
        List<ISqlObject> UnmappedObjects2 { get; }

        /// <summary>
        /// Adds the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        bool Add(IMatchedObject obj);

        /// <summary>
        /// Clears this instance.
        /// </summary>
        void Clear();

        /// <summary>
        /// Compares this .
        /// </summary>
        bool Compare();

        /// <summary>
        /// Determines whether the specified key contains key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///     <c>true</c> if the specified key contains key; otherwise, <c>false</c>.
        /// </returns>
        bool Contains(string key);

        /// <summary>
        /// Determines whether the specified type contains type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        ///     <c>true</c> if the specified type contains type; otherwise, <c>false</c>.
        /// </returns>
        bool Contains(string type, string owner, string name);

        /// <summary>
        /// Determines whether the specified owner contains owner.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        ///     <c>true</c> if the specified owner contains owner; otherwise, <c>false</c>.
        /// </returns>
        bool Contains(string owner, string name);

        ///<summary>
        ///
        /// Excludes the specified list of Datasource objects using REG exp
        ///
        /// </summary>
        /// <param name="regExps"></param>
        void Exclude(string[] regExps);

        ///<summary>
        ///
        ///Includes the specified list of Datasource objects using REG exp
        ///
        /// </summary>
        /// <param name="regExps"></param>
        void Include(string[] regExps);

        /// <summary>
        /// Reloads this instance.
        /// </summary>
        bool Reload();

        /// <summary>
        /// Removes the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        bool Remove(string key);

        /// <summary>
        /// Resets the checked for comparison.
        /// </summary>
        bool ResetCheckedForComparison();

        /// <summary>
        /// Sets the check.
        /// </summary>
        /// <param name="check">if set to <c>true</c> [check].</param>
        bool SetCheck(bool check);

        /// <summary>
        /// Sets the check.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="name">The name.</param>
        /// <param name="check">if set to <c>true</c> [check].</param>
        bool SetCheck(string owner, string name, bool check);

        /// <summary>
        /// Sets the check for synchronize.
        /// </summary>
        /// <param name="check">if set to <c>true</c> [check].</param>
        bool SetCheckForSynchronize(bool check);

        /// <summary>
        /// Synchronizes the specified before.
        /// </summary>
        /// <param name="before">The before.</param>
        /// <param name="after">The after.</param>
        bool Synchronize(StreamWriter before, StreamWriter after);

        /// <summary>
        /// When useSequenceOrder is true, objects are scripted in SequenceOrder rather than
        /// collection order.
        /// </summary>
        bool Synchronize(StreamWriter before, StreamWriter after, bool useSequenceOrder);
}
}
