using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System;
using System.Windows.Controls;
using SelsaRen.Audit.Shared.Ui;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Interaction logic for ContainerForm.xaml
    /// </summary>
    public partial class ContainerForm
    {/// <summary>
     /// Narrows container buttons to current content
     /// </summary>
        private IEnumerable<ContainerButton> m_buttons;
        /// <summary>
        /// Returned by ShowDialog when no button was clicked, such as when the window is closed
        /// from its title bar.
        /// </summary>
        private ContainerButton m_lastButton = ContainerButton.Close;

        public ContainerForm()
        {
            InitializeComponent();
            HelpTopicLink = HelpLinks.MainHelpURL;
            HelpButtonClicked += OnHelpButtonClicked;
        }

        public IEnumerable<ContainerButton> Buttons
        {
            get { return m_buttons; }
            set
            {
                m_buttons = value;
                CreateButtons(m_buttons);
            }
        }

        public Image HeaderImage
        {
            get
            {
                return null;
            }
            set
            { }
        }

        public Thickness ContentMargin
        {
            get { return (Thickness)GetValue(ContentMarginProperty); }
            set { SetValue(ContentMarginProperty, value); }
        }

        public static readonly DependencyProperty ContentMarginProperty =
            DependencyProperty.Register("ContentMargin", typeof(Thickness), typeof(ContainerForm),
            new PropertyMetadata(new Thickness(20, 10, 20, 10)));

        private EventHandler<ContanerButtonEventArgs> ButtonClickedEvent;

        /// <summary>
        /// Occurs when any button in the container form is clicked
        /// </summary>
        public event EventHandler<ContanerButtonEventArgs> ButtonClicked
        {
            add { ButtonClickedEvent = (EventHandler<ContanerButtonEventArgs>)Delegate.Combine(ButtonClickedEvent, value); }
            remove { ButtonClickedEvent = (EventHandler<ContanerButtonEventArgs>)Delegate.Remove(ButtonClickedEvent, value); }
        }

        /// <summary>
        /// Gets the button contol from the button enum value
        /// </summary>
        /// <param name="button">Button to get</param>
        /// <returns>Button control if exists, otherwise null</returns>
        public Button GetButton(ContainerButton button)
        {
            // The cast assumes every child of the panel has a ContainerButton tag, which
            // CreateButtons always sets.
            return buttonsPanel.Children.OfType<Button>().FirstOrDefault(p => (ContainerButton)p.Tag == button);
        }

        /// <summary>
        /// Shows control is modal dialog
        /// </summary>
        /// <param name="control">Control to be shown</param>
        /// <returns>Button that closd the form</returns>
        public ContainerButton ShowDialog(ContentControl control)
        {
            // Content must be set before the blocking ShowDialog call, which returns only after
            // the window closes.
            contentControl.Content = control;
            ShowDialog();
            return m_lastButton;
        }

        /// <summary>
        /// Creates buttons and adds them to the button panel
        /// </summary>
        /// <param name="buttons">Buttons to add</param>
        private void CreateButtons(IEnumerable<ContainerButton> buttons)
        {
            // Replacing Buttons discards the old controls and their click handlers, so the set is
            // rebuilt rather than merged.
            buttonsPanel.Children.Clear();
            // A null sequence throws here; an empty one leaves the panel with no buttons.
            foreach (var container in buttons)
            {
                var btn = new Button()
                {
                    Tag = container,
                    Content = container.GetText(),
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Margin = new Thickness(0, 10, 10, 10),
                    Style = (Style)this.FindResource("FormButtonStyle")
                };

                // Buttons docked right stack leftwards, so the first item in the sequence ends up
                // rightmost.
                DockPanel.SetDock(btn, Dock.Right);
                btn.Click += (sender, e) => OnButtonClicked((ContainerButton)(sender as Button).Tag);
                buttonsPanel.Children.Add(btn);
            }
        }

        /// <summary>
        /// Raises ButtonClicked event and closes the form if nor cancelled
        /// </summary>
        /// <param name="button">Clicked button</param>
        private void OnButtonClicked(ContainerButton button)
        {
            // Recorded before listeners run, so a vetoed click still becomes the value ShowDialog
            // returns if the window is later closed another way.
            m_lastButton = button;
            if (ButtonClickedEvent != null)
            {
                var beforeClickedContainer = new ContanerButtonEventArgs(button);
                ButtonClickedEvent(this, beforeClickedContainer);
                // A listener that sets Cancel keeps the window open; with several listeners the
                // last one to set the flag decides.
                if (beforeClickedContainer.Cancel)
                {
                    return;
                }
            }
            // Only these four close the window; Previous and Next leave it open so listeners can
            // change the content.
            if (button == ContainerButton.Close || button == ContainerButton.Cancel ||
                button == ContainerButton.Ok || button == ContainerButton.Apply)
                this.Close();
        }

        /// <summary>
        /// Webhelp url
        /// </summary>
        public String HelpTopicLink { get; set; }

        /// <summary>
        /// Help click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="eventArgs">eventArgs</param>
        private void OnHelpButtonClicked(object sender, EventArgs eventArgs)
        {
            // Opens the link with the shell's default handler; a null link makes Process.Start
            // throw.
            System.Diagnostics.Process.Start(HelpTopicLink);
        }

        private void MetroWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if(e.Key == System.Windows.Input.Key.Escape)
            {
                // Escape goes through the same path as a Cancel click, so listeners can veto it
                // even when no Cancel button is shown.
                OnButtonClicked(ContainerButton.Cancel);
            }
        }
    }


    /// <summary>
    /// Container form helper class
    /// </summary>
    internal static class ContainerFormHelper
    {
        /// <summary>
        /// Rreturns a text representation of the container button
        /// </summary>
        /// <param name="button">Enum value</param>
        /// <returns>Wizard button text</returns>
        public static string GetText(this ContainerButton button)
        {
            switch (button)
            {
                case ContainerButton.Cancel: return GuiStrings.Cancel;
                case ContainerButton.Close: return GuiStrings.Close;
                case ContainerButton.Ok: return GuiStrings.OK;
                case ContainerButton.Apply: return GuiStrings.Apply;
                case ContainerButton.Previous: return GuiStrings.Previous;
                case ContainerButton.Next: return GuiStrings.Next;
                // Raised for enum values that have no caption, which makes CreateButtons fail for
                // that value.
                default: throw new ArgumentException("No text for given enum value");
            }
        }

        /// <summary>
        /// Shows the UserControl as container form
        /// </summary>
        /// <param name="control">User control to be shown</param>
        /// <param name="containerFormInitializer">Handler for container form initialization, use it 
        /// to set the buttons and other propertiesbefore showing container form</param>
        /// <returns></returns>
        public static ContainerButton ShowInContainerForm(this UserControl control, Action<ContainerForm> containerFormInitializer)
        {
            var containerForm = new ContainerForm();
            // Without an initializer the form shows no buttons, so it can only be left by Escape
            // or the title bar.
            if (containerFormInitializer != null)
            {
                containerFormInitializer(containerForm);
            }
            return containerForm.ShowDialog(control);
        }
    }

    /// <summary>
    /// Event arguments fot ButtonClickedEvent event
    /// </summary>
    public class ContanerButtonEventArgs : EventArgs
    {
        /// <summary>
        /// Cancels the embedded button operation
        /// </summary>
        public Boolean Cancel { get; set; }

        /// <summary>
        /// Button that is pressed
        /// </summary>
        public ContainerButton Button { get; private set; }

        public ContanerButtonEventArgs(ContainerButton button)
        {
            Button = button;
        }
    }
}
