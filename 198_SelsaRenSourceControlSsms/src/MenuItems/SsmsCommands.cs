/*
 * Creates, looks up and deletes the add-in's named commands in the host environment, and builds
 * toolbars and popup menus from those commands. Commands are addressed by their full name
 * "ProgID.shortName", which the indexer, AddCommand and DeleteCommand build through
 * GetCommandIndex and which ExtractCommandName and GetCommandImage turn back into a short name.
 * CreateCommands registers check-in, check-out and undo-check-out only when they are not already
 * present, and DeleteCommands removes them together with every toolbar listed in m_createdBars.
 * Toolbars come from either an array of commands or an embedded XML resource. In both, a separator
 * marks the next added button or popup as the start of a group, and each button gets an icon only
 * when its short name has one.
 */
using Microsoft.VisualStudio.CommandBars;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;
using SelsaRen.SourceControl.Ssms.Properties;

#region CommandBar Delete/Create supressions

[module: SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
	Scope = "member", Target = "SelsaRen.SourceControl.Ssms.MenuItems.SsmsCommands.#AddCommand(System.String,System.String,System.String)",
	Justification = "Throws exception if not exists command...")]
[module: SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses",
Scope = "member", Target = "SelsaRen.SourceControl.Ssms.MenuItems.SsmsCommands.#AddCommand(System.String,System.String,System.String)",
Justification = "Throws exception if not exists command...")]

#endregion //CommandBar Delete/Create supressions

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    internal class SsmsCommands
    {
        #region Command constants
        public const string CommandAbout = "About";
        public const string CommandOptions = "Options";
        public const string CommandCheckIn = "CheckIn";
        public const string CommandCheckOut = "CheckOut";
        public const string CommandUndoCheckOut = "UndoCheckOut";
        public const string CommandCheckUpdate = "CheckForUpdates";
        public const string CommandActionCenter = "ActionCenter";
        #endregion //Command constants

        #region Variables declaration

        /// <summary>
        /// Supplies the ProgID that prefixes every command name and is the owner passed when a
        /// command is created.
        /// </summary>
        private readonly EnvDTE.AddIn m_addInInstance;
        private readonly EnvDTE80.DTE2 m_applicationObject;
        /// <summary>
        /// Toolbars that DeleteCommands deletes and then forgets, so a second DeleteCommands call
        /// does not delete them again.
        /// </summary>
        private readonly List<CommandBar> m_createdBars = new List<CommandBar>();

        #endregion //Variables declaration

        public SsmsCommands(EnvDTE.AddIn addIn, EnvDTE80.DTE2 applicationObject)
        {
            m_addInInstance = addIn;
            m_applicationObject = applicationObject;
        }

        public string CommandPrefix
        {
            get { return m_addInInstance.ProgID; }
        }

        public Microsoft.VisualStudio.CommandBars.CommandBars CommandBars
        {
            get
            {
                var commandBars = (Microsoft.VisualStudio.CommandBars.CommandBars)m_applicationObject.CommandBars;
                return commandBars;
            }
        }

        /// <summary>
        /// Resolves a short name such as "CheckIn" to the host command registered as
        /// "ProgID.CheckIn".
        /// </summary>
        public EnvDTE.Command this[string commandName]
        {
            get
            {
                string commandIndex = GetCommandIndex(commandName);
                return m_applicationObject.Commands.Item(commandIndex, -1);
            }
        }

        public void CreateCommands()
        {
            AddCommand(CommandCheckIn, "Check in", "Check in");
            AddCommand(CommandCheckOut, "Check out", "Check out");
            AddCommand(CommandUndoCheckOut, "Undo check out", "Undo check out");
        }

        /// <summary>
        /// Reverses GetCommandIndex: with prefix "P", the input "P.CheckIn" gives index 2 and the
        /// result "CheckIn". Null input, input without the prefix, and input that is the prefix
        /// plus at most one character all give an empty string.
        /// </summary>
        public string ExtractCommandName(string command)
        {
            if (command == null)
            {
                return string.Empty;
            }

            if (command.StartsWith(CommandPrefix, StringComparison.Ordinal))
            {
                int index = CommandPrefix.Length + 1;
                if (command.Length > index)
                {
                    return command.Substring(index);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Deletes the toolbars first and clears the list, then deletes the three commands that
        /// CreateCommands registers.
        /// </summary>
        public void DeleteCommands()
        {
            foreach (CommandBar bar in m_createdBars)
            {
                bar.Delete();
            }

            m_createdBars.Clear();

            DeleteCommand(CommandCheckIn);
            DeleteCommand(CommandCheckOut);
            DeleteCommand(CommandUndoCheckOut);
        }

        public void DeleteCommand(string commandName)
        {
            EnvDTE.Command command = this[commandName];
            if (command != null)
            {
                command.Delete();
            }
        }

        /// <summary>
        /// Creates the command only when the lookup by full name fails or returns null, so calling
        /// CreateCommands again does not register duplicates.
        /// </summary>
        private void AddCommand(string commandName, string commandCaption, string commandTooltip)
        {
            EnvDTE.Command command;

            try
            {
                command = m_applicationObject.Commands.Item(GetCommandIndex(commandName), -1);
            }
            catch
            {
                command = null;
            }

            if (command == null)
            {
                var contextGuids = new object[] {};
                var commands2 = (EnvDTE80.Commands2)m_applicationObject.Commands;

                // The command is created enabled and supported, shown with picture and text as a
                // button, with an empty context GUID array.
                commands2.AddNamedCommand2(m_addInInstance, commandName, commandCaption, commandTooltip, true, 59, ref contextGuids,
                            (int)EnvDTE.vsCommandStatus.vsCommandStatusEnabled | (int)EnvDTE.vsCommandStatus.vsCommandStatusSupported,
                            (int)EnvDTE80.vsCommandStyle.vsCommandStylePictAndText, EnvDTE80.vsCommandControlType.vsCommandControlTypeButton);
            }
        }

        private string GetCommandIndex(string commandName)
        {
            return string.Format("{0}.{1}", m_addInInstance.ProgID, commandName);
        }

        /// <summary>
        /// A null entry in commands works as a separator. For the commands (a, null, b), button b
        /// begins a new group. Several nulls in a row give one group break, and a trailing null has
        /// no effect.
        /// </summary>
        public CommandBar CreateToolBar(string toolbarName, params EnvDTE.Command[] commands)
        {
            CommandBar toolbar = CommandBars.Add(toolbarName, MsoBarPosition.msoBarTop, Type.Missing, true);
            bool startOfGroup = false;

            foreach (EnvDTE.Command command in commands)
            {
                if (command == null)
                {
                    startOfGroup = true;
                }
                else
                {
                    // Each button is appended after the controls already on the toolbar, which
                    // keeps the order of the array.
                    var toolBarButton =
						(CommandBarButton)command.AddControl(toolbar, toolbar.Controls.Count + 1);

                    if (startOfGroup)
                    {
                        toolBarButton.BeginGroup = true;
                        startOfGroup = false;
                    }

                    SetImage(toolBarButton, command);
                    toolBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                }
            }

            toolbar.Visible = true;

            return toolbar;
        }

        /// <summary>
        /// Expects an embedded resource whose first "menu" element has a "name" attribute and a
        /// "menuitems" child. Each child with a "separator" attribute sets a group break. Each
        /// "menuitem" with a "popup" attribute becomes a popup, and every other "menuitem" becomes
        /// a button for the command named in its "name" element.
        /// </summary>
        private CommandBar CreateToolBarFromXml(string resourceName)
        {
            CommandBar toolbar;

            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (var reader = new XmlTextReader(stream))
                {
                    var doc = new XmlDocument();

                    doc.Load(reader);

                    XmlNode root = doc.SelectSingleNode("//menu");
                    string name = root.Attributes["name"].Value;

                    toolbar = CommandBars.Add(name, MsoBarPosition.msoBarTop, Type.Missing, true);

                    bool startOfGroup = false;

                    XmlNode menuItems = root.SelectSingleNode("menuitems");
                    foreach (XmlNode menuItem in menuItems.ChildNodes)
                    {
                        if (menuItem.Attributes["separator"] != null)
                        {
                            startOfGroup = true;
                        }
                        else if (menuItem.Name == "menuitem")
                        {
                            if (menuItem.Attributes["popup"] != null)
                            {
                                AddPopupCommand(toolbar, menuItem, startOfGroup);

                                startOfGroup = false;
                            }
                            else
                            {
                                EnvDTE.Command command;

                                try
                                {
                                    command = this[menuItem.SelectSingleNode("name").InnerText];
                                }
                                catch (Exception)
                                {
                                    // A name that does not resolve to a command is skipped. A
                                    // pending group break then carries over to the next added
                                    // item.
                                    continue;
                                }

                                var toolBarButton =
									(CommandBarButton)command.AddControl(toolbar, toolbar.Controls.Count + 1);

                                if (startOfGroup)
                                {
                                    toolBarButton.BeginGroup = true;
                                    startOfGroup = false;
                                }

                                SetImage(toolBarButton, command);
                                toolBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                            }
                        }
                    }

                    reader.Close();
                    stream.Close();
                }
            }

            return toolbar;
        }

        /// <summary>
        /// Builds a popup from the node's "text" caption and fills it from the node's own
        /// "menuitems" children, using the same separator, popup and button rules as
        /// CreateToolBarFromXml. The begingBroup argument carries the caller's pending group break
        /// to the popup itself.
        /// </summary>
        private void AddPopupCommand(CommandBar toolbar, XmlNode nodePopup, bool begingBroup)
        {
            var popup = (CommandBarPopup)toolbar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            popup.BeginGroup = begingBroup;

            popup.Caption = nodePopup.SelectSingleNode("text").InnerText;

            XmlNode ndMenuItems = nodePopup.SelectSingleNode("menuitems");
            bool blnStartOfGroup = false;

            foreach (XmlNode ndMenuItem in ndMenuItems.ChildNodes)
            {
                if (ndMenuItem.Attributes["separator"] != null)
                {
                    blnStartOfGroup = true;
                }
                else if (ndMenuItem.Name == "menuitem")
                {
                    if (ndMenuItem.Attributes["popup"] != null)
                    {
                        AddPopupCommand(toolbar, ndMenuItem, blnStartOfGroup);

                        blnStartOfGroup = false;
                    }
                    else
                    {
                        EnvDTE.Command command;

                        try
                        {
                            command = this[ndMenuItem.SelectSingleNode("name").InnerText];
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        // Buttons go into the popup's own command bar, appended after the controls
                        // already in the popup.
                        var btnToolBarButton =
							(CommandBarButton)command.AddControl(popup.CommandBar, popup.Controls.Count + 1);

                        if (blnStartOfGroup)
                        {
                            btnToolBarButton.BeginGroup = true;
                            blnStartOfGroup = false;
                        }

                        SetImage(btnToolBarButton, command);
                        btnToolBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the button's picture unchanged when the command has no image.
        /// </summary>
        private void SetImage(CommandBarButton toolBarButton, EnvDTE.Command command)
        {
            Image image = GetCommandImage(command.Name);
            if (image != null)
            {
                AddInMenuItemBase.SetControlPictureWithMask(toolBarButton, image);
            }
        }

        /// <summary>
        /// Accepts either a full name or a short name. For a full name it strips the ProgID and the
        /// following dot, so "ProgID.CheckOut" maps to the check-out image. Any name other than the
        /// three registered commands returns null.
        /// </summary>
        private Image GetCommandImage(string commandName)
        {
            string shortCommandName;

            if (commandName.StartsWith(m_addInInstance.ProgID))
            {
                shortCommandName = commandName.Substring(m_addInInstance.ProgID.Length + 1);
            }
            else
            {
                shortCommandName = commandName;
            }

            switch (shortCommandName)
            {
				case CommandCheckIn:
					return Resource.CHECK_IN;
				case CommandCheckOut:
					return Resource.CHECK_OUT;
				case CommandUndoCheckOut:
					return Resource.UNDO_CHECK_OUT;
            }

            return null;
        }
    }
}
