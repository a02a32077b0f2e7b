/*
 * Generic WPF user control base that stores a model, then runs an overridable initialization hook
 * once the model is set.
 */
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Shared.Controls
{
    public class BaseComplyControl<T> : UserControl
    {
        protected virtual void ControlInitialize()
        {
        }

        public void ControlInitialize(T model)
        {
            Model = model;
            ControlInitialize();
        }

        public T Model { get; private set; }
    }
}
