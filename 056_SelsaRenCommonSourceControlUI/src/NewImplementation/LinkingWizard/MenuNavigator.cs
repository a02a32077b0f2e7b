/*
 * Turns the first top-level group of a DevExpress AccordionControl into a step-by-step wizard
 * menu. The Next and Prev methods and user clicks all end in SelectMenuItem. SelectMenuItem
 * selects the step, recomputes IsFirst and IsLast (each raising PropertyChanged) and raises
 * MenuChanged. Forward moves are gated by Validate, which asks the selected page's Tag, when it is
 * IValidatable, to check itself. Positions 2 and 3 within the group get special handling.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SelsaRen.Common.SourceControl.UI.Forms;
using DevExpress.XtraBars.Navigation;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard
{
    public class MenuNavigator : INotifyPropertyChanged
    {
        #region Private fields

        private bool m_isLast;
        private const bool TRUE_IF_EMPTY_ACCORDION = true;

        /// <summary>
        /// Starts true, while m_isLast starts false.
        /// </summary>
        private bool m_isFirst = true;
        #endregion

        #region Constructor

        public MenuNavigator(AccordionControl menu)
        {
            Menu = menu;
            // MenuBar is the first top-level element, and every index used below is a position
            // among its children. First() throws if the control has no elements.
            MenuBar = menu.Elements.First();

            // Every click on the control is routed through OnElementClicked to Clicked.
            Menu.ElementClick += OnElementClicked;
        }

        #endregion

        #region Properties

        public AccordionControlElement FirstElement => MenuBar.Elements.FirstOrDefault();

        public bool IsFirst
        {
            get => m_isFirst;
            set
            {
                m_isFirst = value;
                OnPropertyChanged();
            }
        }

        public bool IsLast
        {
            get => m_isLast;
            set
            {
                m_isLast = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Skips the element named "AdvancedOptions", so IsLast becomes true on the last regular
        /// step.
        /// </summary>
        public AccordionControlElement LastElement =>
            MenuBar.Elements.LastOrDefault(e => e.Name != "AdvancedOptions");

        public AccordionControl Menu { get; set; }
        public AccordionControlElement MenuBar { get; set; }

        /// <summary>
        /// With children A, B, C and B selected, this yields C. If the selection is the last child
        /// or is not a child at all, SkipWhile consumes everything and the result is null.
        /// </summary>
        public AccordionControlElement NextItem =>
            MenuBar.Elements.SkipWhile(item =>
                    item != MenuBar.AccordionControl.SelectedElement)
                                      .Skip(1)
                                      .FirstOrDefault();

        /// <summary>
        /// Yields the child just before the selection. If the selection is not a child, TakeWhile
        /// keeps every child, so this returns the last one.
        /// </summary>
        public AccordionControlElement PrevItem =>
            MenuBar.Elements.TakeWhile(item =>
                    item != MenuBar.AccordionControl.SelectedElement)
                                      .LastOrDefault();
        #endregion

        #region Public methods

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<AccordionControlElement> MenuChanged;

        public void Next()
        {
            if (!Validate())
            {
                return;
            }

            AccordionControlElement list = NextItem;

            // Next never lands on AdvancedOptions, so that element is reached only by a click.
            if (list == null || NextItem.Name == "AdvancedOptions")
            {
                return;
            }

            SelectMenuItem(list);
        }

        public bool Validate()
        {
            // When the selected page's Tag is ILinkingWizard, the check is delegated to the child
            // at index 2. That check fails if its Tag is not IValidatable, while other pages pass
            // by default.
            if (MenuBar.AccordionControl.SelectedElement.Tag is ILinkingWizard)
            {
                return (MenuBar.Elements[2].Tag as IValidatable)?.Validate(false) ?? false;
            }

            return (MenuBar.AccordionControl.SelectedElement.Tag as IValidatable)?.Validate(false) ?? true;
        }

        public void Prev()
        {
            // Backward moves skip validation.
            AccordionControlElement prev = PrevItem;

            if (prev == null)
            {
                return;
            }

            SelectMenuItem(prev);
        }

        #endregion

        #region Event handlers
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        ///<summary> Checks if the targeted AccordionControlElement is valid for selection</summary>
        internal bool Clicked(AccordionControlElement menuItem, bool validate = true)
        {
            // Re-clicking the current element returns false, so the click is marked handled.
            if (MenuBar.AccordionControl.SelectedElement.Equals(menuItem))
            {
                return false;
            }

            int menuItemIndex = MenuBar.Elements.IndexOf(menuItem);

            //The linked databases has been selected (can always get clicked w/o validation)
            if (menuItemIndex == 3)
            {
                return true;
            }

            if (MenuBar.Elements.Count >= 4) //Force-validate the Configure(server) page (for data check)
            {
                // With four or more children, targeting index 2 or an element outside the group
                // first validates child 1 of the first top-level element, passing true. A failure
                // blocks the move.
                if (menuItemIndex == 2 || menuItemIndex == -1)
                {
                    if (MenuBar.AccordionControl.Elements.FirstOrDefault()?.Elements[1].Tag is IValidatable valid && !valid.Validate(true))
                    {
                        return false;
                    }
                }
            }

            if (menuItem == null)
            {
                return false;
            }

            // The page is validated only on a forward move to an unnamed element inside the group.
            if (validate && !Precedes(menuItem) && string.IsNullOrEmpty(menuItem.Name) && menuItemIndex != -1 && !Validate())
            {
                return false;
            }

            SelectMenuItem(menuItem);

            return true;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Handles the <see cref="E:ElementClick" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ElementClickEventArgs"/> instance containing the event data.</param>
        private void OnElementClicked(object sender, ElementClickEventArgs e)
        {
            // The click is marked handled whenever Clicked refuses it.
            e.Handled = !Clicked(e.Element);
        }

        private bool Precedes(AccordionControlElement menuItem)
        {
            int currentIndex = MenuBar.Elements.IndexOf(MenuBar.AccordionControl.SelectedElement);
            int indexOf = MenuBar.Elements.IndexOf(menuItem);

            // An element outside the group gives -1, which counts as preceding any selected child.
            return indexOf < currentIndex;
        }

        private void OnMenuChanged(AccordionControlElement el) => MenuChanged?.Invoke(this, el);

        private void SelectMenuItem(AccordionControlElement menuItem)
        {
            int menuItemIndex = MenuBar.Elements.IndexOf(menuItem);

            // Index 3 is never selected here, and no events are raised for it.
            if (menuItemIndex == 3) //MenuLinkedDatabase
            {
                return;
            }

            // An element outside the group is not passed to SelectElement. Both flags become true,
            // and MenuChanged still fires.
            if (menuItemIndex < 0 || menuItemIndex > 3)
            {
                IsFirst = true;
                IsLast = true;

                OnMenuChanged(menuItem);
                return;
            }

            MenuBar.AccordionControl.SelectElement(menuItem);

            IsFirst = menuItem == FirstElement;
            IsLast = menuItem == LastElement;

            OnMenuChanged(menuItem);
        }

        #endregion
    }
}
