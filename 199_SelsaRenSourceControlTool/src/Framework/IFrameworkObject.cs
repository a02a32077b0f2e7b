using SelsaRen.Common.SC;
using SelsaRen.SourceControlTool.Framework;

namespace SelsaRen.SourceControlTool.Framework
{
    /// <summary>
    /// Execute(false) only queues the script so it runs later with others.
    /// </summary>
    public interface IExecuteScript
    {
        /// <summary>
        /// Method should execute script
        /// </summary>
        /// <param name="execute">If pass value is true script should be executed, 
        /// and if value is false script will be add to collection of scripts 
        /// and will execute later</param>
        void Execute(bool execute);
    }

    /// <summary>
    /// One framework object: its script, create or alter text, existence check and run order.
    /// </summary>
    public interface IFrameworkObject : IExecuteScript
    {
        /// <summary>
        /// Instance of class that will populate data in appropriate framework object
        /// </summary>
        IPopulateData PopulateDataTable { get; set; }
       
        /// <summary>
        /// Framework object sql script.
        /// </summary>
        string Script { get; }

        /// <summary>
        /// Build either create or alter command text
        /// </summary>
        string CommandText { get; }

        /// <summary>
        /// Check for exist object in database framework
        /// </summary>
        /// <returns>True if object is in database if not, false</returns>
        bool IsObjectCreated();

        /// <summary>
        /// In case of trigger ExecuteOrder value should be -1, because trigger need to be executed before any other script
        /// </summary>
        sbyte OrderOfExecution { get; }
    }

    /// <summary>
    /// Creates a set of framework objects, optionally also filling their data.
    /// </summary>
    public interface IFrameworkObjects
    {
        /// <summary>
        /// With populateData false, as in the upgrade, the objects are created without filling
        /// their tables.
        /// </summary>
        void CreateFrameworkObjects(bool populateData, System.Collections.Generic.IEnumerable<IFrameworkObject> frameworkObjects, GenericObjectsCollection filteredObjectsCollection);

        IFrameworkStorageInfo FrameworkStorageInfo { get; }

        bool IsDataPopulatedForThisDatabase { get; }
    }
}
