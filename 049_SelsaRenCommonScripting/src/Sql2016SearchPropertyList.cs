/*
 * Subclasses the 2014 search property list without adding any members.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016SearchPropertyList : Sql2014SearchPropertyList
    {
        
    }
}
