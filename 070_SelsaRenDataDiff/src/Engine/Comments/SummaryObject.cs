/*
 * Holds a name and an object class name, given directly or copied from a SqlObject's QualifiedName
 * and ObjectClassName, for Summary to show.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine.Comments
{
    public class SummaryObject
    {
        public string Name { get; }
        public string ObjectClassName { get; }

        public SummaryObject(string name, string objectClassName)
        {
            Name = name;
            ObjectClassName = objectClassName;
        }

        public SummaryObject(SqlObject sqlObject)
        {
            Name = sqlObject.QualifiedName;
            ObjectClassName = sqlObject.ObjectClassName;
        }
    }
}
