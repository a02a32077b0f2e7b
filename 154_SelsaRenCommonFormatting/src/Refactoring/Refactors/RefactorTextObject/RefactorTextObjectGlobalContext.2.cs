using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Refactoring.Types;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject
{
    /// <summary>
    /// Shared state for one text-object refactoring run; the processed object and its name are
    /// fixed at construction, while the modified and schema binding flags may change during the
    /// run.
    /// </summary>
    internal class RefactorTextObjectGlobalContext : GlobalRefactorContext
    {
        /// <summary>
        /// Gets or sets the modified flag, that is true if refactoring actually changed the code
        /// </summary>
        protected bool modified = false;

        /// <summary>
        /// Gets or sets the flag indicating whether the context object has schema binding
        /// </summary>
        private bool isSchemaBinding;

        /// <summary>
        /// The object being processed by refactoring being currently executed
        /// null for GO and USE statements
        /// </summary>
        private readonly SqlObject processedObject;

        /// <summary>
        /// The qualified name of the object being processed by refactoring being currently executed
        /// null for GO and USE statements
        /// </summary>
        private readonly ObjectName processedObjectName;

        /// <summary>
        /// Associated helper containing shared context and functionality
        /// </summary>
        protected readonly RefactorTextObjectHelper helper;

        /// <summary>
        /// Called when instance is created
        /// </summary>
        /// <param name="helper">Associated helper object</param>
        /// <param name="processedObject">Object being processed by refactoring being currently executed</param>
        internal RefactorTextObjectGlobalContext(RefactorTextObjectHelper helper, SqlObject processedObject)
        {
            this.helper = helper;
            this.processedObject = processedObject;
            // GO and USE statements pass a null object, so the qualified name is resolved only
            // when an object exists and otherwise stays null.
            if (processedObject != null)
            {
                // Resolved once here and kept read-only, so the name always matches the object
                // supplied to the constructor.
                processedObjectName = ObjectName.GetObjectName(processedObject);
            }
        }

        /// <summary>
        /// Gets or sets the modified falg
        /// </summary>
        internal bool Modified
        {
            get
            {
                return modified;
            }
            // Set by refactors that actually change the code; it stays false when a run leaves the
            // text untouched.
            set
            {
                modified = value;
            }
        }

        /// <summary>
        /// Gets the associated helper object
        /// </summary>
        internal RefactorTextObjectHelper Helper
        {
            get
            {
                return helper;
            }
        }

        /// <summary>
        /// Gets the object being processed by refactoring being currently executed
        /// </summary>
        internal SqlObject ProcessedObject
        {
            get
            {
                return processedObject;
            }
        }

        /// <summary>
        /// Gets the qualified name of the object being processed by refactoring being currently executed
        /// </summary>
        internal ObjectName ProcessedObjectName
        {
            get
            {
                return processedObjectName;
            }
        }

        /// <summary>
        /// Gets or sets the flag indicating whether the context object has schema binding
        /// </summary>
        internal bool IsSchemaBinding
        {
            get
            {
                return isSchemaBinding;
            }
            // Starts false and is set during processing, so read it only after the step that sets
            // it has run.
            set
            {
                isSchemaBinding = value;
            }
        }
    }
}
