/*
 * Reuses the 2014 procedure, with its factory creating 2016 parameters.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016Procedure : Sql2014Procedure, ISql2016ModuleObject
    {
        internal override SqlParameter CreateParameter()
        {
            return new Sql2016Parameter();
        }
    }
}
