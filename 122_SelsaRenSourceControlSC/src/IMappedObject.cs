using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControl.SC
{
    //Maps db objects to the file names  
    public interface IMappedObject
    {        
        /// <summary>
        /// Schema, Name and ObjectType together identify the database object that is mapped to a
        /// file.
        /// </summary>
        string Schema { get;}

        string Name { get;}

        SqlObjClass ObjectType { get;}       
    }
}
