/*
 * Each GetContext call returns a new SmartRenameContext built from the same stored helper and
 * SqlObject, so separate calls never share a context instance.
 */
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    internal class SmartRenameContextGenerator : RefactorTextObjectGlobalContextGenerator
    {
        private readonly SmartRenameHelper helper;
        private readonly SqlObject obj;

        internal SmartRenameContextGenerator(SmartRenameHelper helper, SqlObject obj)
        {
            this.helper = helper;
            this.obj = obj;
        }

        internal override RefactorTextObjectGlobalContext GetContext()
        {
            return new SmartRenameContext(helper, obj);
        }
    }
}
