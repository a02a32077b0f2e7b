/*
 * Registers the CheckIn, CheckOut and UndoCheckOut named commands under the add-in's ProgID. It
 * builds toolbars whose buttons point at such commands, either from a command list or from an
 * embedded XML resource with nested popups, and removes bars and commands again. Command names are
 * qualified as ProgID.name by GetCommandIndex, and ExtractCommandName and GetCommandImage strip
 * that prefix off again. CreateCommands has to run before CreateToolBarFromXml can place these
 * commands, since buttons are only added for commands the indexer finds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    internal class SsmsCommands
    {
        public const string CommandAbout = @"About";
        public const string CommandOptions = @"Options";
        public const string CommandCheckIn = @"CheckIn";
        public const string CommandCheckOut = @"CheckOut";
        public const string CommandUndoCheckOut = @"UndoCheckOut";
        public const string CommandCheckUpdate = @"CheckForUpdates";
        public const string CommandActionCenter = @"ActionCenter";
        public const string CommandProjectHistory = @"ProjectHistory";
        public const string CommandObjectStatus = @"ObjectStatus";
        public const string CommandStaticData = @"StaticData";

        private readonly AddIn m_addInInstance;
        private readonly DTE2 m_applicationObject;
        /// <summary>
        /// Toolbars that DeleteCommands deletes and then clears.
        /// </summary>
        private readonly List<CommandBar> m_createdBars = new List<CommandBar>();

        public SsmsCommands(AddIn addIn, DTE2 applicationObject)
        {
            this.m_addInInstance = addIn;
            this.m_applicationObject = applicationObject;
        }

        /// <summary>
        /// Prefix of every qualified command name; ExtractCommandName expects it to be followed by
        /// exactly one separator character.
        /// </summary>
        public string CommandPrefix
        {
            get { return this.m_addInInstance.ProgID; }
        }

        public CommandBars CommandBars
        {
            get { return (CommandBars)m_applicationObject.CommandBars; }
        }

        /// <summary>
        /// Looks up a command by its short name after qualifying it as ProgID.name;
        /// CreateToolBarFromXml catches exceptions from this lookup and skips the item.
        /// </summary>
        public EnvDTE.Command this[string commandName]
        {
            get
            {
                string name = GetCommandIndex(commandName);
                return this.m_applicationObject.Commands.Item(name, -1);
            }
        }
        /// <summary>
        /// AddCommand registers only names not yet present, so calling this twice creates no
        /// duplicates.
        /// </summary>
        public void CreateCommands()
        {
            AddCommand(CommandCheckIn, @"Check in", @"Check in");
            AddCommand(CommandCheckOut, @"Check out", @"Check out");
            AddCommand(CommandUndoCheckOut, @"Undo check out", @"Undo check out");
        }

        public string ExtractCommandName(string command)
        {
            if (command == null)
            {
                return string.Empty;
            }

            if (command.StartsWith(CommandPrefix, StringComparison.Ordinal))
            {
                // namespace.ProgId.
                int index = this.CommandPrefix.Length + 1;

                // Skips the ProgID and the one character after it: with ProgID "A.B",
                // "A.B.CheckIn" gives index 4 and returns "CheckIn". Input without the prefix, or
                // with nothing after the separator, gives an empty string.
                if (command.Length > index)
                {
                    return command.Substring(index);
                }
            }

            return string.Empty;
        }

        public void DeleteCommands()
        {
            // Bars are deleted first, then the three commands.
            foreach (CommandBar commandBar in m_createdBars)
            {
                commandBar.Delete();
            }

            m_createdBars.Clear();

            DeleteCommand(CommandCheckIn);
            DeleteCommand(CommandCheckOut);
            DeleteCommand(CommandUndoCheckOut);
        }

        public void DeleteCommand(string commandName)
        {
            // The null check covers a null result; an exception thrown by the lookup is not caught
            // here.
            EnvDTE.Command command = this[commandName];
            command?.Delete();
        }

        private void AddCommand(string commandName, string commandCaption, string commandTooltip)
        {
            EnvDTE.Command command;

            try
            {
                // Any lookup failure is treated as the command not being registered.
                command = m_applicationObject.Commands.Item(GetCommandIndex(commandName), -1);
            }
            catch
            {
                command = null;
            }

            // Only absent commands are created, with the picture-and-text style.
            if (command == null)
            {
                object[] contextGuids = new object[] { };

                ((Commands2)m_applicationObject.Commands).AddNamedCommand2(m_addInInstance, commandName, commandCaption, commandTooltip, true, 59,
                    ref contextGuids, (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled,
                    (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
            }
        }

        /// <summary>
        /// For example, ProgID "A.B" and "CheckIn" give "A.B.CheckIn".
        /// </summary>
        private string GetCommandIndex(string commandName)
        {
            return string.Format("{0}.{1}", m_addInInstance.ProgID, commandName);
        }
        #region Methods

        /// <summary>
        /// Adds a visible top-docked toolbar and appends one button per command; a null entry marks
        /// a separator, so the next button gets BeginGroup. With (A, null, B) only B begins a
        /// group; several nulls in a row still give one separator, and a trailing null does
        /// nothing.
        /// </summary>
        public CommandBar CreateToolBar(string toolbarName, params EnvDTE.Command[] commands)
        {
            // The last argument makes the bar temporary.
            CommandBar toolbar = CommandBars.Add(toolbarName, MsoBarPosition.msoBarTop, Type.Missing, true);

            bool groubBegin = false;

            foreach (EnvDTE.Command command in commands)
            {
                // create separator
                if (command == null)
                {
                    groubBegin = true;
                    continue;
                }

                // Position Count + 1 appends the button after the existing controls.
                CommandBarButton tbButton = (CommandBarButton)command.AddControl(toolbar, toolbar.Controls.Count + 1);

                if (groubBegin)
                {
                    tbButton.BeginGroup = true;
                    groubBegin = false;
                }

                SetImage(tbButton, command);

                // Icon-and-caption style shows both the image set by SetImage and the caption.
                tbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
            }

            toolbar.Visible = true;
            return toolbar;
        }

        /// <summary>
        /// Reads an embedded XML resource. The //menu node's name attribute names the toolbar, and
        /// each child of its menuitems node is a separator, a popup menuitem passed to
        /// AddPopupCommand, or a plain menuitem whose name element holds a short command name.
        /// </summary>
        private CommandBar CreateToolBarFromXml(string resourceName)
        {
            CommandBar toolbar;

            using (Stream resoureStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (XmlTextReader textReader = new XmlTextReader(resoureStream))
                {
                    // Resolvers are cleared on both the reader and the document, so no external
                    // resources are fetched while parsing.
                    textReader.XmlResolver = null;
                    XmlDocument xml = new XmlDocument();
                    xml.XmlResolver = null;

                    xml.Load(textReader);
                    XmlNode rootNode = xml.SelectSingleNode("//menu");
                    string text = rootNode.Attributes["name"].Value;

                    toolbar = CommandBars.Add(text, MsoBarPosition.msoBarTop, Type.Missing, true);

                    bool groupBegin = false;

                    foreach (XmlNode childNode in rootNode.SelectSingleNode("menuitems").ChildNodes)
                    {
                        // create separator
                        if (childNode.Attributes["separator"] != null)
                        {
                            groupBegin = true;
                            continue;
                        }

                        // menu item & popup
                        if (childNode.Name == "menuitem")
                        {
                            if (childNode.Attributes["popup"] != null)
                            {
                                AddPopupCommand(toolbar, childNode, groupBegin);
                                groupBegin = false;
                            }
                            else
                            {
                                EnvDTE.Command command;

                                try
                                {
                                    command = this[childNode.SelectSingleNode("name").InnerText];
                                }
                                catch (Exception)
                                {
                                    // Unknown commands are skipped, and a pending separator
                                    // carries over to the next button that is added.
                                    continue;
                                }

                                CommandBarButton tbButton = (CommandBarButton)command.AddControl(toolbar, toolbar.Controls.Count + 1);


                                if (groupBegin)
                                {
                                    tbButton.BeginGroup = true;
                                    groupBegin = false;
                                }

                                SetImage(tbButton, command);

                                tbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                            }
                        }
                    }
                    // close xml file and stream
                    textReader.Close();
                    resoureStream.Close();
                }

            }

            return toolbar;
        }

        /// <summary>
        /// Adds a popup to toolbar with the text element as its caption and fills its command bar
        /// from the nested menuitems using the same separator rules. A nested popup is added to
        /// toolbar itself, not inside this popup.
        /// </summary>
        private void AddPopupCommand(CommandBar toolbar, XmlNode nodePopup, bool begingBroup)
        {
            CommandBarPopup popup = (CommandBarPopup)toolbar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            popup.BeginGroup = begingBroup;
            popup.Caption = nodePopup.SelectSingleNode("text").InnerText;

            XmlNode menuitems = nodePopup.SelectSingleNode("menuitems");

            bool groupBegin = false;

            foreach (XmlNode node in menuitems.ChildNodes)
            {
                // create separator
                if (node.Attributes["separator"] != null)
                {
                    groupBegin = true;
                    continue;
                }

                // menu item & popup
                if (node.Name == "menuitem")
                {
                    if (node.Attributes["popup"] != null)
                    {
                        AddPopupCommand(toolbar, node, groupBegin);
                        groupBegin = false;

                        continue;
                    }

                    EnvDTE.Command command;

                    try
                    {
                        command = this[node.SelectSingleNode("name").InnerText];
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    // Buttons are appended inside the popup's own command bar.
                    CommandBarButton tbButton = (CommandBarButton)command.AddControl(popup.CommandBar, popup.Controls.Count + 1);

                    if (groupBegin)
                    {
                        tbButton.BeginGroup = true;
                        groupBegin = false;
                    }

                    SetImage(tbButton, command);

                    tbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                }
            }
        }

        /// <summary>
        /// Leaves the button without a picture when the command has no known image.
        /// </summary>
        private void SetImage(CommandBarButton toolBarButton, EnvDTE.Command command)
        {
            System.Drawing.Image image = GetCommandImage(command.Name);

            if (image != null)
            {
                AddInMenuItemBase.SetControlPictureWithMask(toolBarButton, image);
            }

        }

        private System.Drawing.Image GetCommandImage(string commandName)
        {
            string command;

            //strip prog Id
            if (commandName.StartsWith(m_addInInstance.ProgID))
            {
                // Strips the ProgID and the dot: "A.B.CheckIn" becomes "CheckIn", which maps to
                // the CHECK_IN resource; any other name returns null.
                command = commandName.Substring(m_addInInstance.ProgID.Length + 1);
            }
            else
            {
                command = commandName;
            }

            switch (command)
            {
                case CommandCheckIn:
                    return Properties.Resource.CHECK_IN;
                case CommandCheckOut:
                    return Properties.Resource.CHECK_OUT;
                case CommandUndoCheckOut:
                    return Properties.Resource.UNDO_CHECK_OUT;
                default:
                    return null;
            }
        }
        #endregion
    }
}
