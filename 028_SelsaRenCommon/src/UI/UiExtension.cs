/*
 * Walks a control collection depth-first without recursion and yields each control before its
 * children, so a whole tree can be enumerated lazily. It keeps the current collection and index,
 * steps down into a child's Controls and climbs back through Parent links when a level runs out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    public static class UiExtension
    {
        public static IEnumerable<Control> GetAllControls(this Control.ControlCollection baseCollection)
        {
            Control.ControlCollection innerCollection = baseCollection;
            Control innerControl = null;
            int innerIndex = 0;
            Boolean jump = true;
            while (jump)
            {

                if (innerCollection.Count > 0)
                {
                    innerControl = innerCollection[innerIndex];
                    yield return innerControl;

                    if (innerControl.Controls.Count > 0)
                    {
                        innerCollection = innerControl.Controls;
                        innerIndex = 0;
                        continue;
                    }
                }

                // Climb until some level still has unvisited siblings. For a base of A(a1), B:
                // after a1, the climb returns to the base at A's index 0, and the increment below
                // then yields B. An empty base stops at once.
                while (innerIndex == innerCollection.Count - 1 || innerCollection.Count == 0)
                {

                    if (innerCollection == baseCollection)
                    {
                        jump = false;
                        break;
                    }

                    else
                    {
                        innerCollection = innerControl.Parent.Parent.Controls;
                        innerControl = innerControl.Parent;
                        innerIndex = innerCollection.IndexOf(innerControl);
                    }
                }

                if (!jump)
                {
                    break;
                }

                innerIndex++;
            }
            yield break;
        }
    }
}
