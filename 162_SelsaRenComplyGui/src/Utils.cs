/*
 * Extension helpers for Windows Forms controls and WPF visuals: one binds a control property to a
 * source property named by lambdas, and the others list every control or every typed visual below
 * a given root.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;


namespace SelsaRen.Comply.Gui
{
    public static class Utils
    {
        /// <summary>
        /// Both lambdas go through Meta.GetName to get property names. Formatting is off, and the
        /// source is updated whenever the control property changes.
        /// </summary>
        public static void AddBinding<T, D>(this T control,
    Expression<Func<T, object>> controlProperty, D dataSource, Expression<Func<D, object>> sourceProperty)
            where T : Control
        {
            control.DataBindings.Add(Meta.GetName(controlProperty), dataSource, Meta.GetName(sourceProperty), false,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Walks depth-first without recursion, keeping the current collection and an index into
        /// it. An empty baseCollection yields nothing.
        /// </summary>
        public static IEnumerable<Control> GetAllControls(this Control.ControlCollection baseCollection)
        {
            var startCollection = baseCollection;
            var controlCollection = startCollection;
            Control lastNode = null;
            var indexNode = 0;
            var firstRun = true;

            while (firstRun)
            {
                if (controlCollection.Count > 0)
                {
                    lastNode = controlCollection[indexNode];
                    yield return lastNode;

                    //Add childs
                    if (lastNode.Controls.Count > 0)
                    {
                        controlCollection = lastNode.Controls;
                        indexNode = 0;
                        continue;
                    }
                }

                //No childs or no controls, pick parent
                while (indexNode == controlCollection.Count - 1 || controlCollection.Count == 0)
                {
                    // The climb stops only when it is back at baseCollection.
                    if (controlCollection == baseCollection)
                    {
                        firstRun = false;
                        break;
                    }
                    // Moves up to the collection that holds the parent, then finds the parent's
                    // position in it so the next sibling comes next.
                    controlCollection = lastNode.Parent.Parent.Controls;
                    lastNode = lastNode.Parent;
                    indexNode = controlCollection.IndexOf(lastNode);
                }
                indexNode++;
            }
        }

        /// <summary>
        /// Recurses into every child, matched or not, so nested matches are also returned. The root
        /// itself is never yielded, and a null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) yield break;

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);
                if (child != null && child is T)
                    yield return (T)child;

                foreach (var childOfChild in FindVisualChildren<T>(child))
                    yield return childOfChild;
            }
        }
    }
}
