/*
 * Wraps a name that can't change after construction; ObjectItem is used with it as its type
 * argument.
 */
using System.Xml.Serialization;
using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine.ScriptFolder
{
    public class GenericClass
    {
        public GenericClass(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
