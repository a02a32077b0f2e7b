/*
 * Holds only a get-only Name that has no initializer and no constructor assigning it.
 */
namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    public class GenericClass
    {
        public string Name { get; }
    }
}
