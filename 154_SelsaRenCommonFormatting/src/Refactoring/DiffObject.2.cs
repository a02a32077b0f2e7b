using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring
{
    /// <summary>
    /// Representation class for diff objects 
    /// </summary>
    internal class DiffObject
    {
        /// <summary>
        /// Gets or sets master diff object 
        /// </summary>     
        public ISqlObject MasterObject { get; set; }

        /// <summary>
        /// Gets or sets target diff object 
        /// </summary>     
        public ISqlObject TargetObject { get; set; }

        /// <summary>
        /// Gets or sets the value that determines whether a diff item is marked
        /// </summary>     
        public bool Marked { get; set; }

        /// <summary>
        /// Creates new instance of DiffObject
        /// </summary>
        /// <param name="masterObject">Master diff object</param>   
        /// <param name="targetObject">Target diff object</param>        
        /// <param name="marked">Whether the diff item is marked</param>        
        public DiffObject(ISqlObject masterObject, ISqlObject targetObject, bool marked)
        {
            // Either object may be null. The constructor stores the values as given and does no
            // checks, so a consumer must handle a master with no target and the reverse.
            MasterObject = masterObject;
            TargetObject = targetObject;
            Marked = marked;
        }
    }
}
