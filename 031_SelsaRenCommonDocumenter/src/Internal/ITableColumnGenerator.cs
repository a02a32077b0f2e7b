/*
 * Adds per-cell writing to the column contract; both type parameters must be reference types.
 */
namespace SelsaRen.Common.Documenter.Internal
{
    internal interface ITableColumnGenerator<ContextType, ObjectType> : IBaseTableColumnGenerator 
        where ContextType : class
        where ObjectType : class
    {
        void InsertDataInCell(DocumentGenerator generator, ContextType context, ObjectType obj);
    }
}
