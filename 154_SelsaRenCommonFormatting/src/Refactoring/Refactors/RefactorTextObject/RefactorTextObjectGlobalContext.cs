/*
 * Carries the shared state of one text-object refactoring run: its helper, the object being
 * processed, that object's name, a schema-binding flag and a modified flag. The abstract generator
 * class declares how such a context is obtained.
 */
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Grammar.AST;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject
{
    class RefactorTextObjectGlobalContext : GlobalRefactorContext
    {
        internal RefactorTextObjectGlobalContext(RefactorTextObjectHelper helper, SqlObject processedObject)
            : base()
        {
            this.helper = helper;
            this.ProcessedObject = processedObject;
            if (processedObject != null)
            {
                // The name stays null when no object is given.
                this.ProcessedObjectName = ObjectName.GetObjectName(processedObject);
            }
        }
        /// <summary>
        /// Starts false and is changed only through the Modified property.
        /// </summary>
        protected bool modified = false;

        internal RefactorTextObjectHelper Helper
        {
            get
            {
                return helper;
            }
        }
        protected readonly RefactorTextObjectHelper helper;
        internal ObjectName ProcessedObjectName { get; private set; }

        internal bool IsSchemaBinding { get; set; }
        internal bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }
        internal SqlObject ProcessedObject { get; private set; }
    }

    abstract class RefactorTextObjectGlobalContextGenerator
    {
        /// <summary>
        /// Subclasses decide whether to build a new context or return an existing one.
        /// </summary>
        internal abstract RefactorTextObjectGlobalContext GetContext();
    }
}
