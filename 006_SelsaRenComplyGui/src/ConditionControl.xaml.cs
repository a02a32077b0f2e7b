/*
 * Lets the user build a tree of ItemCondition rows and reorder it by dragging a vertical slider,
 * where each slider step stands for one row of the flattened tree. The slider's Maximum is the
 * total row count, and its value runs inverted against the 1-based absolute row position. Moving
 * the pointer over the panel picks the current row from the pointer's height and the average row
 * height, and the nest, unnest and slider controls act on that row. A drag starts only on the
 * thumb and builds ticks that skip the row's own descendants. It highlights the row under the
 * slider while dragging, and on release moves the current row above or below that highlighted row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SelsaRen.Comply.Gui.Shared;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Gui
{
    public partial class ConditionControl
    {
        /// <summary>
        /// Row last chosen by hovering, which the nest, unnest and slider actions work on.
        /// </summary>
        ItemCondition _currentItemCondition;

        public ItemCondition m_rootCondition;
        IEnumerable<ItemConditionProperty> _properties;
        /// <summary>
        /// Drop target highlighted during a thumb drag; it is null when no drag target is active.
        /// </summary>
        ItemCondition _higlightedCondition;
        /// <summary>
        /// Cached by IsThumbPressed on first use.
        /// </summary>
        Thumb _thumb;

        /// <summary>
        /// Repositions the slider and buttons only when the value changes to a non-null row.
        /// </summary>
        private ItemCondition CurrentItemCondition
        {
            get
            {
                return _currentItemCondition;
            }
            set
            {
                if (value != _currentItemCondition)
                {
                    _currentItemCondition = value;
                    if (_currentItemCondition != null)
                        UpdateVirtualPosition();
                }
            }
                
        }

        /// <summary>
        /// Pixel height of one row, used to map pointer height to a row and to place the buttons;
        /// it stays 40 until the container first reports its size.
        /// </summary>
        double _averageItemHeight = 40;

        public ConditionControl()
        {
            InitializeComponent();
            RootCondition = new ItemCondition();
            childContainer.SizeChanged += childContainer_SizeChanged;
            // These run after the RootCondition assignment, so they override the Maximum that
            // assignment computed until the next child add or remove recomputes it.
            positionSlider.Minimum = 1;
            positionSlider.Maximum = 0;
        }

        public ItemCondition RootCondition
        {
            get
            {
                return m_rootCondition;
            }
            set
            {
                // The value must not be null, because its events are subscribed without a check.
                if (m_rootCondition != value)
                {
                    // Unsubscribing the old root stops its add and remove events from updating
                    // this control.
                    if (m_rootCondition != null)
                    {
                        m_rootCondition.ChildAdded -= RootConditionItemAddedOrRemoved;
                        m_rootCondition.ChildRemoved -= RootConditionItemAddedOrRemoved;
                    }

                    m_rootCondition = value;

                    m_rootCondition.ChildAdded += RootConditionItemAddedOrRemoved;
                    m_rootCondition.ChildRemoved += RootConditionItemAddedOrRemoved;

                    m_rootCondition.Properties = Properties;
                   
                    childContainer.Condition = m_rootCondition;

                    UpdateSliderValue();

                    SetPlusButtonText();
                }
            }
        }

        public IEnumerable<ItemConditionProperty> Properties
        {
            get
            {
                return _properties;
            }

            set
            {
                if (_properties != value)
                {
                    _properties = value;
                    // Requires RootCondition to be set, which the constructor does before any
                    // caller can reach this.
                    RootCondition.Properties = _properties;
                }
            }

        }

        /// <summary>
        /// Awaiting each animation makes the row get added between the slide-down and the fade-out.
        /// </summary>
        private async void addItem_Click(object sender, RoutedEventArgs e)
        {
            await Shared.Graphics.PerfromAnimation(this.GetBeforeAnimation());

            var item = new ItemCondition();

            item.SetParent(RootCondition, -1);

            await Shared.Graphics.PerfromAnimation(this.GetAfterAnimation());
        }

        /// <summary>
        /// Acts on the last hovered row; there is no null check, so some row must have been hovered
        /// first.
        /// </summary>
        private void nestButton_Click(object sender, RoutedEventArgs e)
        {
            CurrentItemCondition.Nest();
        }

        private void unnestButton_Click(object sender, RoutedEventArgs e)
        {
            CurrentItemCondition.UnNest();
        }

        /// <summary>
        /// Places ticks at every row position except those of the current row's descendants.
        /// Example: with 6 rows and the current row at position 2 with 2 descendants, last = 2 and
        /// first = 5. Positions 1, 2, 5 and 6 become slider values 6, 5, 2 and 1, so values 4 and 3
        /// get no tick.
        /// </summary>
        private void SetSliderTicks()
        {
            var childrenCount = CurrentItemCondition.GetTotalChildrenCount();
            var last = RootCondition.GetAbsoulutePosition(CurrentItemCondition);

            var first = last + 1 + childrenCount;

            List<int> firstlist = GenerateSequance(1, last).ToList();
            List<int> lastlist = GenerateSequance(first, (int)positionSlider.Maximum).ToList();
            List<double> all = firstlist.Concat(lastlist).Select(d => positionSlider.Maximum + 1 - d).ToList();

            positionSlider.Ticks = new DoubleCollection(all);
        }

        /// <summary>
        /// Inclusive range; it returns an empty list when from is greater than to, for example when
        /// the current row and its descendants end the tree.
        /// </summary>
        IEnumerable<int> GenerateSequance(int from, int to)
        {
            var list = new List<int>();
            for (int i = from; i <= to; i++)
            {
                list.Add(i);
            }
            return list;
        }

        private void topPanel_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Hover selection is frozen while the button is held so a drag keeps its current row.
            if (e.LeftButton == MouseButtonState.Pressed)
                return;

            var mousePosition = e.GetPosition(topPanel);

            // Example: with 40-pixel rows and the pointer at Y = 95, abs is 2.375, which truncates
            // to 2 and gives absolute position 3.
            double abs = mousePosition.Y / _averageItemHeight;

            ItemCondition item = RootCondition.GetChildFromAbsolutePosition((int)(abs) + 1);

            if (item != null)
                CurrentItemCondition = item;
        }

        /// <summary>
        /// Only a press on the thumb starts a move; it prepares ticks, hides the nest buttons and
        /// marks the row focused.
        /// </summary>
        private void positionSlider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsThumbPressed)
            {
                SetSliderTicks();
                nestButton.Visibility = Visibility.Hidden;
                unnestButton.Visibility = Visibility.Hidden;
                CurrentItemCondition.IsFocused = true;
            }
            else
            {
                // Marking the preview event handled keeps the slider from jumping when the track
                // is clicked away from the thumb.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Moves targetCondition next to toCondition under toCondition's parent. With top it takes
        /// toCondition's position. Below it, it keeps that position if both rows already share a
        /// parent, and otherwise uses position + 1.
        /// </summary>
        static void ChangePosition(ItemCondition toCondition, ItemCondition targetCondition, bool top)
        {
            if (toCondition == null || targetCondition == null)
                return;

            if (toCondition != targetCondition)
            {
                int position = toCondition.Position;
                position = top ? position : targetCondition.Parent == toCondition.Parent ? position : position + 1;

                targetCondition.SetParent(toCondition.Parent, position);

                if (!top)
                {
                    // Copying the list first lets the loop remove from ChildConditions without
                    // changing the collection being enumerated. The dropped-on row's children then
                    // move under the moved row.
                    var children = toCondition.ChildConditions.ToList();
                    children.Foreach(p =>
                    {
                        toCondition.ChildConditions.Remove(p);
                        targetCondition.ChildConditions.Add(p);
                    });
                }
            }
        }

        private void positionSlider_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            CurrentItemCondition.IsFocused = false;
            if (_higlightedCondition != null)
            {
                // The direction is read before the highlight is cleared.
                bool top = _higlightedCondition.IsVerticalTopHiglighted;
                _higlightedCondition.ClearHiglight();

                // Invoke waits for the delegate, so the lambda still reads _higlightedCondition
                // before the next line sets it to null.
                Dispatcher.Invoke(new Action(() => 
                { 
                    System.Threading.Thread.Sleep(100); 
                    ChangePosition(_higlightedCondition, CurrentItemCondition, top); 
                    nestButton.Visibility = Visibility.Visible; 
                    unnestButton.Visibility = Visibility.Visible; 
                }), DispatcherPriority.SystemIdle);
                _higlightedCondition = null;
            }
        }

        private void positionSlider_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && IsThumbPressed)
            {
                // When the current row and its descendants fill the bottom of the tree, the last
                // tick is above 1, so value 1 points into the excluded rows and is ignored.
                // Example: with 4 rows and the current row at position 3 with one child, the ticks
                // are 4, 3 and 2, and value 1 maps to the child at position 4.
                if (positionSlider.Value == 1 && positionSlider.Ticks.Last() != positionSlider.Value)
                    return;

                int index = GetIndexFromSlider();

                ItemCondition highlight = RootCondition.GetChildFromAbsolutePosition(index);
                if (_higlightedCondition != highlight)
                {
                    if (_higlightedCondition != null)
                        _higlightedCondition.ClearHiglight();
                    _higlightedCondition = highlight;
                    // The argument is true when the target row lies below the current row's
                    // position.
                    _higlightedCondition.HiglihtItem(index > RootCondition.GetAbsoulutePosition(CurrentItemCondition));
                }
            }
        }

        void childContainer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Maximum is the row count, so this spreads the container's height evenly over the
            // rows.
            _averageItemHeight = childContainer.ActualHeight / positionSlider.Maximum;
        }

        void UpdateSliderValue()
        {
            positionSlider.Maximum = RootCondition.GetTotalChildrenCount();
            UpdateVirtualPosition();
        }

        /// <summary>
        /// Converts the current row's absolute position to the inverted slider value and aligns the
        /// nest buttons with that row. Example: with 5 rows, position 2 gives p = 1, slider value
        /// 4, and a 40-pixel top margin at the default height. A position that is not positive
        /// resets the slider and margins to zero.
        /// </summary>
        void UpdateVirtualPosition()
        {
            int abs = RootCondition.GetAbsoulutePosition(CurrentItemCondition);
            if (abs > 0)
            {
                int p = abs - 1;
                positionSlider.Value = positionSlider.Maximum - p;

                nestButton.Margin = new Thickness(0, _averageItemHeight * p, 0, 0);
                unnestButton.Margin = new Thickness(0, _averageItemHeight * p, 0, 0);
            }
            else
            {
                positionSlider.Value = 0;

                nestButton.Margin = new Thickness(0, 0, 0, 0);
                unnestButton.Margin = new Thickness(0, 0, 0, 0);
            }
        }

        void RootConditionItemAddedOrRemoved(object sender, EventArgs<ItemCondition> e)
        {
            UpdateSliderValue();
            SetPlusButtonText();
        }

        void SetPlusButtonText()
        {
            // The hint shows only when the tree is empty. The buttons panel collapses to zero
            // height below two rows, and ClearValue hands its height back to the markup or style.
            int total = RootCondition.GetTotalChildrenCount();
            if (total > 0)
            {
                pressHereTextBlock.Visibility = Visibility.Collapsed;
            }
            else
            {
                pressHereTextBlock.Visibility = Visibility.Visible;
            }

            if (total < 2)
            {
                buttonsPanel.Height = 0;
                buttonsPanel.Visibility = Visibility.Hidden;
            }
            else
            {
                buttonsPanel.ClearValue(HeightProperty);
                buttonsPanel.Visibility = Visibility.Visible;
            }
        }
        
        /// <summary>
        /// Inverse of the mapping in UpdateVirtualPosition. Example: with Maximum 5 and value 4,
        /// this gives (5 - 4) + 1 = 2.
        /// </summary>
        int GetIndexFromSlider()
        {
            return (int)(positionSlider.Maximum - positionSlider.Value) + 1;
        }

        /// <summary>
        /// True when the pointer is over the thumb. The thumb is found in the template's PART_Track
        /// part on first use, so the template must already be applied.
        /// </summary>
        bool IsThumbPressed
        {
            get
            {
                if (_thumb == null)
                {
                    _thumb = (positionSlider.Template.FindName("PART_Track", positionSlider) as Track).Thumb;
                }
                return _thumb.IsMouseOver;
            }
        }

        /// <summary>
        /// The add button slides down 44 pixels over 150 ms, while its container's background color
        /// is set to the header brush color at once, since From equals To over zero duration.
        /// </summary>
        Timeline[] GetBeforeAnimation()
        {
            int duration = 150;
            var topMargin = new System.Windows.Media.Animation.ThicknessAnimation { From = new Thickness(0, 0, 0, 0), To = new Thickness(0, 44, 0, 0), Duration = TimeSpan.FromMilliseconds(duration) };
            Storyboard.SetTarget(topMargin, addItem);
            Storyboard.SetTargetProperty(topMargin, new PropertyPath(MarginProperty));

            var backgroundAlpha = new System.Windows.Media.Animation.ColorAnimation { From = ((System.Windows.Media.SolidColorBrush)this.FindResource("ApexHeaderBackBrush")).Color, To = ((System.Windows.Media.SolidColorBrush)this.FindResource("ApexHeaderBackBrush")).Color, Duration = TimeSpan.FromMilliseconds(0) };
            Storyboard.SetTarget(backgroundAlpha, addItemContainer);
            Storyboard.SetTargetProperty(backgroundAlpha, new PropertyPath("(StackPanel.Background).(SolidColorBrush.Color)"));

            return new Timeline[] { topMargin, backgroundAlpha };
        }

        /// <summary>
        /// The reverse of GetBeforeAnimation: the container's background fades to transparent over
        /// 250 ms, then the button's margin snaps back to zero instantly.
        /// </summary>
        Timeline[] GetAfterAnimation()
        {
            int duration = 250;
            var backgroundAlpha = new System.Windows.Media.Animation.ColorAnimation { From = ((System.Windows.Media.SolidColorBrush)this.FindResource("ApexHeaderBackBrush")).Color, To = System.Windows.Media.Colors.Transparent, Duration = TimeSpan.FromMilliseconds(duration) };
            Storyboard.SetTarget(backgroundAlpha, addItemContainer);
            Storyboard.SetTargetProperty(backgroundAlpha, new PropertyPath("(StackPanel.Background).(SolidColorBrush.Color)"));

            var topMargin = new System.Windows.Media.Animation.ThicknessAnimation { From = new Thickness(0, 44, 0, 0), To = new Thickness(0, 0, 0, 0), Duration = TimeSpan.FromMilliseconds(0) };
            Storyboard.SetTarget(topMargin, addItem);
            Storyboard.SetTargetProperty(topMargin, new PropertyPath(MarginProperty));

            return new Timeline[] { backgroundAlpha, topMargin };
        }
    }
}
