using System;
using SelsaRen.SourceControl.Presentation.Properties;

namespace SelsaRen.SourceControl.Presentation.Properties
{
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        /// операції вимкнені
        /// </summary>
        None = 0,

        /// <summary>Вказує, що метод виконується, але не проводить мутацію. вмісту колекції</summary>
        Read = 1,

        /// <summary>Вказує, що метод змінює вміст колекції.</summary>
        ModifyExistingContent = 2,

        /// <summary>
        /// Equals 6, so it also carries ModifyExistingContent and matches
        /// HasFlag(ModifyExistingContent).
        /// </summary>
        UpdatedContent = 4 | ModifyExistingContent
    }
}
