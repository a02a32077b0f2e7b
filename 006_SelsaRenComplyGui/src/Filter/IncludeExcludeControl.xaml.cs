/*
 * Closes BaseComplyControl over IncludeExcludeFilterModel as a non-generic base for
 * include/exclude filter controls.
 */
using System.Windows;
using SelsaRen.Comply.Gui.Shared.Controls;

namespace SelsaRen.Comply.Gui.Filter
{
    public class BaseIncludeExcludeControl : BaseComplyControl<IncludeExcludeFilterModel>
    {
    }
}
