/*
 * Manages DTE commands and toolbars apart from the per-entry classes. Command names are qualified
 * as ProgID.name, which GetCommandIndex builds, the indexer looks up and ExtractCommandName
 * strips. Toolbars are built either from a list of commands or from an embedded XML resource that
 * describes a menu, its items, its separators and nested popups. In both cases a separator marker
 * makes the next button start a new group. DeleteCommands deletes the bars recorded in
 * m_createdBars.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    internal class SsmsCommands
    {
        private readonly AddIn m_addInInstance;
        private readonly DTE2 m_applicationObject;

        /// <summary>
        /// Bars that DeleteCommands deletes and then forgets.
        /// </summary>
        private readonly
            List<CommandBar> m_createdBars =
                new List<CommandBar>();

        public SsmsCommands(AddIn addIn, DTE2 applicationObject)
        {
            m_addInInstance = addIn;
            m_applicationObject = applicationObject;
        }

        #region Properties

        /// <summary>
        /// Gets the command prefix.
        /// </summary>
        /// <value>The command prefix.</value>
        public string CommandPrefix => m_addInInstance.ProgID;



        /// <summary>
        /// Gets all the command bars available in this instance of Visual Studio 
        /// </summary>
        public CommandBars CommandBars => (CommandBars)m_applicationObject.CommandBars;



        /// <summary>
        /// Gets the command with the specified command name.
        /// </summary>
        public Command this[string commandName]
        {
            get
            {
                // Builds ProgID.commandName and asks DTE for it. CreateToolBarFromXml wraps this
                // lookup in try/catch and skips the item when it fails.
                string memberexists = GetCommandIndex(commandName);

                // With the name that was constructed, we check to see if the 
                // command already exists or not
                return m_applicationObject.Commands.Item(memberexists);
            }
        }

        #endregion

        /// <summary>
        /// Creates the commands.
        /// </summary>
        public void CreateCommands()
        {
        }

        /// <summary>
        /// Extracts the short name from the full Command name
        /// </summary>
        /// <param name="command">The command.</param>
        public string ExtractCommandName(string command)
        {
            // Null gives an empty string rather than throwing.
            if (command == null)
                return string.Empty;

            // Ordinal prefix test, and the extra 1 skips the dot. With ProgID My.Addin,
            // "My.Addin.Run" gives Run, while "My.Addin" or "My.Addin." alone give an empty
            // string.
            if (command.StartsWith(CommandPrefix, StringComparison.Ordinal))
            {
                var index = CommandPrefix.Length + 1;
                if (command.Length > index)
                    return command.Substring(index);
            }
            return string.Empty;
        }

        /// <summary>
        /// Deletes the commands.
        /// </summary>
        public void DeleteCommands()
        {
            // Deletes each recorded bar, then clears the list so a second call does nothing.
            foreach (CommandBar cb in m_createdBars)
            {
                cb.Delete();
            }
            m_createdBars.Clear();
        }

        /// <summary>
        /// Deletes the command.
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        public void DeleteCommand(string commandName)
        {
            // Lookup failures from the indexer are not caught here, so they reach the caller.
            var command = this[commandName];
            if (command != null)
            {
                command.Delete();
            }
        }

        /// <summary>
        /// Adds the command.
        /// </summary>
        /// <param name="commandName">Short name of the command.</param>
        /// <param name="commandCaption">The command caption.</param>
        /// <param name="commandTooltip">The command tooltip.</param>
        private void AddCommand(string commandName, string commandCaption, string commandTooltip)
        {
            Command cmd;
            try
            {
                cmd = m_applicationObject.Commands.Item(GetCommandIndex(commandName));
            }
            catch
            {
                cmd = null;
            }

            // Creates the command only when the lookup above threw or returned null, so repeated
            // calls do not register it twice. The command is created enabled, in picture-and-text
            // style, with 59 passed as the bitmap argument.
            if (cmd == null)
            {
                object[] contextGuids = new object[] {};
                ((Commands2)m_applicationObject.Commands).AddNamedCommand2(m_addInInstance, commandName, commandCaption,
                                                              commandTooltip,
                                                              true, 59, ref contextGuids,
                                                              (int)
                                                              vsCommandStatus.vsCommandStatusSupported +
                                                              (int) vsCommandStatus.vsCommandStatusEnabled,
                                                              (int) vsCommandStyle.vsCommandStylePictAndText,
                                                              vsCommandControlType.vsCommandControlTypeButton);
            }
        }

        /// <summary>
        /// Gets the command index.
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        private string GetCommandIndex(string commandName)
        {
            // For example, ProgID My.Addin and name Run give My.Addin.Run, the inverse of
            // ExtractCommandName.
            return string.Format("{0}.{1}", m_addInInstance.ProgID, commandName);
        }

        /// <summary>
        /// Creates the a toolbar with specified commands.
        /// </summary>
        /// <param name="toolbarName">Name of the toolbar.</param>
        /// <param name="commands">The commands.</param>
        public CommandBar CreateToolBar(string toolbarName, params Command[] commands)
        {
            // The last argument marks the new bar as temporary; it is docked at the top and is not
            // added to m_createdBars.
            CommandBar toolbar = CommandBars.Add(toolbarName, MsoBarPosition.msoBarTop, Type.Missing, true);

            bool begingBroup = false;

            // A null entry adds no button but makes the next real button start a group. For
            // example, (A, null, B) gives two buttons with a divider before B, and consecutive
            // nulls act as one.
            foreach (Command command in commands)
            {
                if (command == null)
                {
                    begingBroup = true;
                    continue;
                }

                // Appends after the current last control (Count + 1).
                var cbb = (CommandBarButton) command.AddControl(toolbar, toolbar.Controls.Count + 1);
                if (begingBroup)
                {
                    cbb.BeginGroup = true;
                    begingBroup = false;
                }
                SetImage(cbb, command);
                cbb.Style = MsoButtonStyle.msoButtonIconAndCaption;
            }
            // The bar is made visible only after all buttons are added.
            toolbar.Visible = true;
            return toolbar;
        }

        /// <summary>
        /// Creates the toolbar from XML.
        /// </summary>
        /// <param name="resourceName">The resource name.</param>
        private CommandBar CreateToolBarFromXml(string resourceName)
        {
            CommandBar toolbar;

            // Reads the embedded resource as XML: the first menu element's name attribute names
            // the toolbar, and the children of its menuitems element define the buttons.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (XmlTextReader reader = new XmlTextReader(stream))
                {
                    // A null resolver keeps the reader from fetching external entities or DTDs
                    // that the resource refers to.
                    reader.XmlResolver = null;
                    var doc = new XmlDocument();
                    doc.Load(reader);

                    var menu = doc.SelectSingleNode("//menu");
                    var menuName = menu.Attributes["name"].Value;
                    toolbar = CommandBars.Add(menuName, MsoBarPosition.msoBarTop, Type.Missing, true);
                    bool begingBroup = false;
                    foreach (XmlNode node in menu.SelectSingleNode("menuitems").ChildNodes)
                    {
                        // A child with a separator attribute only flags the next button or popup
                        // to begin a group. Elements other than menuitem are otherwise ignored.
                        if (node.Attributes["separator"] != null)
                        {
                            begingBroup = true;
                        }
                        else if (node.Name == "menuitem")
                        {
                            // A popup attribute turns the item into a nested popup built by
                            // AddPopupCommand, which receives the pending group flag and consumes
                            // it.
                            if (node.Attributes["popup"] != null)
                            {
                                AddPopupCommand(toolbar, node, begingBroup);
                                begingBroup = false;
                            }
                            else
                            {
                                Command command;
                                try
                                {
                                    // Items whose command lookup fails are skipped, and a pending
                                    // separator flag carries over to the next item that is placed.
                                    command = this[node.SelectSingleNode("name").InnerText];
                                }
                                catch (Exception)
                                {
                                    continue;
                                }


                                var cbb = (CommandBarButton) command.AddControl(toolbar, toolbar.Controls.Count + 1);
                                if (begingBroup)
                                {
                                    cbb.BeginGroup = true;
                                    begingBroup = false;
                                }
                                SetImage(cbb, command);
                                cbb.Style = MsoButtonStyle.msoButtonIconAndCaption;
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
        /// Adds the popup command.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        /// <param name="nodePopup">The node popup.</param>
        /// <param name="begingBroup">if set to <c>true</c> [begin broup].</param>
        private void AddPopupCommand(CommandBar toolbar, XmlNode nodePopup, bool begingBroup)
        {
            // Appends a popup control to the toolbar and captions it from the text element. It
            // then fills the popup from its own menuitems with the same separator rules, tracked
            // in a separate flag.
            var popup = (CommandBarPopup) toolbar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing,
                                                               Type.Missing, Type.Missing);
            popup.BeginGroup = begingBroup;
            popup.Caption = nodePopup.SelectSingleNode("text").InnerText;
            var node = nodePopup.SelectSingleNode("menuitems");

            bool begingBroupInner = false;
            foreach (XmlNode nodeInner in node.ChildNodes)
            {
                if (nodeInner.Attributes["separator"] != null)
                {
                    begingBroupInner = true;
                }
                else if (nodeInner.Name == "menuitem")
                {
                    if (nodeInner.Attributes["popup"] != null)
                    {
                        AddPopupCommand(toolbar, nodeInner, begingBroupInner);
                        begingBroupInner = false;
                    }
                    else
                    {
                        Command command;
                        try
                        {
                            command = this[nodeInner.SelectSingleNode("name").InnerText];
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        // Buttons go on the popup's own CommandBar, after its last control.
                        var cbb = (CommandBarButton) command.AddControl(popup.CommandBar, popup.Controls.Count + 1);
                        if (begingBroupInner)
                        {
                            cbb.BeginGroup = true;
                            begingBroupInner = false;
                        }
                        SetImage(cbb, command);
                        cbb.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the image of the speccified button based on the image associated with the specified command
        /// </summary>
        /// <param name="toolBarButton">To tool bar button.</param>
        /// <param name="command">The command.</param>
        private void SetImage(CommandBarButton toolBarButton, Command command)
        {
            // An image is applied only when GetCommandImage returns one, through the variant that
            // assigns the picture unchanged.
            var image = GetCommandImage(command.Name);
            if (image != null)
            {
                AddInMenuItemBase.SetControlPictureWithMask(toolBarButton, image);
            }
        }

        /// <summary>
        /// Gets the image associated with the command based on the command name
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        private System.Drawing.Image GetCommandImage(string commandName)
        {
            return null;
        }
    }
}
