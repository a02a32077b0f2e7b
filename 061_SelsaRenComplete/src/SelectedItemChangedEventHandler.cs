/*
 * A callback that receives the newly selected Statement; it is declared outside CLS compliance.
 */
using System;
using SelsaRen.Common.Formatting.CodeStructureView;

namespace SelsaRen.Complete
{
    [CLSCompliant(false)]
    public delegate void SelectedItemChangedEventHandler(Statement selectedStatement);
}
