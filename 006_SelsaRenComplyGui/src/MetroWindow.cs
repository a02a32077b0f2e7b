using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SelsaRen.Audit.Shared.Ui;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// SelsaRen metro-style window.
    /// </summary>
    public class MetroWindow : Window
    {
        #region Events

        /// <summary>
        /// Routed on help button click
        /// </summary>
        public event EventHandler<EventArgs> HelpButtonClicked;

        #endregion Events

        #region Commands

        /// <summary>
        /// Help click
        /// </summary>
        public static RoutedCommand HelpCommand = new RoutedCommand();

        #endregion Commands

        #region Properties

        /// <summary>
        /// Gets or sets whether to show min and max buttons or not.
        /// </summary>
        public bool ShowMinAndMaxButtons
        {
            // Defaults to true.
            get => (bool) GetValue(ShowMinAndMaxButtonsProperty);
            set => SetValue(ShowMinAndMaxButtonsProperty, value);
        }

        /// <summary>
        /// Gets or sets value whetever the window should be fully docked and switched into fullscreen mode.
        /// </summary>
        public bool DockContentToFullWindow
        {
            // Defaults to false. Nothing in this class reads it.
            get => (bool) GetValue(DockContentToFullWindowProperty);
            set => SetValue(DockContentToFullWindowProperty, value);
        }

        /// <summary>
        /// Gets or sets the main titlebar image
        /// </summary>
        public ImageSource TitleImageSource
        {
            get => (ImageSource) GetValue(TitleImageSourceProperty);
            set => SetValue(TitleImageSourceProperty, value);
        }

        /// <summary>
        /// Gets or sets the main titlebar foreground
        /// </summary>
        public Brush TitleForeground
        {
            // Defaults to a gray brush, centered alignment and 12-point size. TitleFontFamily has
            // no default and stays null until set.
            get => (Brush) GetValue(TitleForegroundProperty);
            set => SetValue(TitleForegroundProperty, value);
        }

        /// <summary>
        /// Gets or sets the titlebar text alignment
        /// </summary>
        public TextAlignment TitleTextAlignment
        {
            get => (TextAlignment) GetValue(TitleTextAlignmentProperty);
            set => SetValue(TitleTextAlignmentProperty, value);
        }

        /// <summary>
        /// Gets or sets the titlebar font size
        /// </summary>
        public double TitleFontSize
        {
            get => (double) GetValue(TitleFontSizeProperty);
            set => SetValue(TitleFontSizeProperty, value);
        }

        /// <summary>
        /// Gets or sets the title font family
        /// </summary>
        public FontFamily TitleFontFamily
        {
            get => (FontFamily) GetValue(TitleFontFamilyProperty);
            set => SetValue(TitleFontFamilyProperty, value);
        }

        #endregion Properties

        #region Dependency

        /// <summary>
        /// Alignment dependency property
        /// </summary>
        public static readonly DependencyProperty TitleTextAlignmentProperty = DependencyProperty.Register("TitleTextAlignment",
            typeof (TextAlignment), typeof (MetroWindow), new PropertyMetadata(TextAlignment.Center));

        /// <summary>
        /// Titlebar font size dependency property
        /// </summary>
        public static readonly DependencyProperty TitleFontSizeProperty = DependencyProperty.Register("TitleFontSize", typeof (double),
            typeof (MetroWindow), new PropertyMetadata(12d));

        /// <summary>
        /// Titlebar font family dependency property
        /// </summary>
        public static readonly DependencyProperty TitleFontFamilyProperty =
            DependencyProperty.Register("TitleFontFamily", typeof (FontFamily), typeof (MetroWindow));

        /// <summary>
        /// Titlebar foreground color dependency property
        /// </summary>
        public static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register("TitleForeground",
            typeof (Brush), typeof (MetroWindow), new PropertyMetadata(Brushes.Gray));

        /// <summary>
        /// Titlebar image dependency property
        /// </summary>
        public static readonly DependencyProperty TitleImageSourceProperty =
            DependencyProperty.Register("TitleImageSource", typeof (ImageSource), typeof (MetroWindow),
                new PropertyMetadata(null));

        /// <summary>
        /// Should dock content to full window size on maximize dependency property
        /// </summary>
        public static readonly DependencyProperty DockContentToFullWindowProperty =
            DependencyProperty.Register("DockContentToFullWindow", typeof (bool), typeof (MetroWindow), new PropertyMetadata(false));

        /// <summary>
        /// Should show min and max dependency property
        /// </summary>
        public static readonly DependencyProperty ShowMinAndMaxButtonsProperty =
            DependencyProperty.Register("ShowMinAndMaxButtons", typeof (bool), typeof (MetroWindow), new PropertyMetadata(true));

        #endregion Dependency

        #region Constructors

        /// <summary>
        /// Creates an instance for <see cref="MetroWindow"/>
        /// </summary>
        public MetroWindow() : base()
        {
            // Close and help have no CanExecute handler. Maximize and restore share the same
            // resize check, so both are disabled together.
            this.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, OnCloseWindow));
            this.CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, OnMaximizeWindow, OnCanResizeWindow));
            this.CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, OnMinimizeWindow, OnCanMinimizeWindow));
            this.CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, OnRestoreWindow, OnCanResizeWindow));
            this.CommandBindings.Add(new CommandBinding(HelpCommand, OnHelpButtonClicked));

            // KeyDown bubbles to the window, so a focused child that marks F1 handled prevents
            // help from opening.
            KeyDown += OnKeyDown;
        }
        
        #endregion Constructors

        #region Event Handling

        /// <summary>
        /// Help button has been clicked
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        void OnHelpButtonClicked(object sender, ExecutedRoutedEventArgs e)
        {
            HandleHelpClick(e);
        }

        /// <summary>
        /// On key down, we can use key combo to raise help button
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="keyEventArgs">Key event args</param>
        void OnKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
            // F1 goes through the same path as the help command, so subscribers see KeyEventArgs
            // here and ExecutedRoutedEventArgs from the button.
            if(keyEventArgs.Key == Key.F1)
            {
                HandleHelpClick(keyEventArgs);
            }
        }

        /// <summary>
        /// Raise HelpButtonClicked or kick help url process.
        /// </summary>
        /// <param name="e">Event args</param>
        void HandleHelpClick(EventArgs e)
        {
            // With any subscriber attached, only the event is raised and the default help link is
            // not opened. Without subscribers the link is passed to the shell.
            if (HelpButtonClicked != null)
                HelpButtonClicked(this, e);
            else
                Process.Start(HelpLinks.MainHelpURL);
        }

        /// <summary>
        /// Handler for checking whether the window can be restored, maximized or not.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        void OnCanResizeWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            // Maximize and restore need CanResize or CanResizeWithGrip. CanMinimize allows
            // minimizing but not maximizing.
            e.CanExecute = (this.ResizeMode == ResizeMode.CanResize || this.ResizeMode == ResizeMode.CanResizeWithGrip);
        }

        /// <summary>
        /// Handler for checking whether or not the window can gets minimized.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        void OnCanMinimizeWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            // Minimizing is allowed in every mode except NoResize, including CanMinimize.
            e.CanExecute = ResizeMode != ResizeMode.NoResize;
        }

        // This method is invoked when the user activates the Window's Close command.
        void OnCloseWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.CloseWindow(this);
        }

        //This method is invoked when the user activates the Window's maximize command.
        void OnMaximizeWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MaximizeWindow(this);
        }

        void OnMinimizeWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MinimizeWindow(this);
        }

        //This method is invoked when the user activates the Window's restore command.
        void OnRestoreWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.RestoreWindow(this);
        }
        #endregion Event Handling

        #region Overrides

        /// <summary>
        /// On template applied
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must supply a DockPanel named DockPanelTitle and a ContentControl named
            // titleContent. If either is missing, the as-cast yields null and the subscription
            // below throws.
            DockPanel tb = GetTemplateChild("DockPanelTitle") as DockPanel;
            // Both handlers run in subscription order: drag first, then layout. DragMove does not
            // return until the mouse button is released, so the layout update follows the end of
            // the drag.
            tb.PreviewMouseDown += tb_PreviewMouseDown;
            tb.PreviewMouseDown += Tb_MouseDown;

            var content = GetTemplateChild("titleContent") as ContentControl;
            // Double-click is only watched on the title content, not on the whole title panel.
            content.PreviewMouseDoubleClick += content_PreviewMouseDoubleClick;
        }

        /// <summary>
        /// On mouse down
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void Tb_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Forces a layout pass after a title-bar press, which runs once any drag has finished.
            UpdateLayout();
        }

        /// <summary>
        /// Mouse double click for maximize view
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        void content_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Toggles only between Normal and Maximized. A minimized window is left unchanged.
            if (this.WindowState == WindowState.Maximized)
                this.WindowState = WindowState.Normal;
            else if (this.WindowState == WindowState.Normal)
                this.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// On mouse button down for dragging the Window
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        void tb_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, so other
            // buttons are ignored here.
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

        #endregion Overrides
    }
}
