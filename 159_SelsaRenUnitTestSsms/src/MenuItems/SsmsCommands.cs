/*
 * Manages named commands and toolbars in the environment for the add-in, separately from the
 * AddInMenuItemBase items. A command is addressed as the add-in's ProgID, a dot and the short
 * name; GetCommandIndex builds this, and the indexer and AddCommand use it for lookup. Toolbars
 * can be built from a list of commands, where a null entry marks a group break, or from an XML
 * resource that describes menus, popups and separators. Each added button gets the
 * icon-and-caption style and, when GetCommandImage returns an image, a picture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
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
        #region Fields

        private readonly AddIn m_addInInstance;
        private readonly DTE2 m_applicationObject;
        /// <summary>
        /// Only bars added to this list are removed by DeleteCommands, which then empties it.
        /// </summary>
        private readonly List<CommandBar> m_createdBars = new List<CommandBar>();

        #endregion

        public SsmsCommands(AddIn addIn, DTE2 applicationObject)
        {
            m_addInInstance = addIn;
            m_applicationObject = applicationObject;
        }

        /// <summary>
        /// The add-in's ProgID; a command's full name is this prefix, a dot and the short name.
        /// </summary>
        public string CommandPrefix
        {
            get
            {
                return m_addInInstance.ProgID;
            }
        }

        public CommandBars CommandBars
        {
            get
            {
                return (CommandBars)m_applicationObject.CommandBars;
            }
        }

        /// <summary>
        /// Resolves the short name to ProgID.name and looks it up; the XML builders and AddCommand
        /// guard such lookups with try/catch.
        /// </summary>
        public Command this[string commandName]
        {
            get
            {
                string cmd = GetCommandIndex(commandName);
                return m_applicationObject.Commands.Item(cmd, -1);
            }
        }

        public void CreateCommands()
        {
        }

        /// <summary>
        /// Strips the prefix and the character after it; with ProgID "A.Connect", the string
        /// "A.Connect.Run" gives "Run". Null input, a different prefix, or nothing after that
        /// character gives an empty string.
        /// </summary>
        public string ExtractCommandName(string command)
        {
            if (command == null)
            {
                return string.Empty;
            }
            if (command.StartsWith(CommandPrefix, StringComparison.Ordinal))
            {
                int len = CommandPrefix.Length + 1;
                if (command.Length > len)
                {
                    return command.Substring(len);
                }
            }
            return string.Empty;
        }

        public void DeleteCommands()
        {
            foreach (var bar in m_createdBars)
            {
                bar.Delete();
            }
            m_createdBars.Clear();
        }

        /// <summary>
        /// Deletes the command registered as ProgID.commandName when the lookup returns one.
        /// </summary>
        public void DeleteCommand(string commandName) 
        {
            Command cmd = this[commandName];
            if (cmd != null) cmd.Delete();
        }

        /// <summary>
        /// Creates the command only when a lookup by full name throws or returns null, so calling
        /// it twice does not register a duplicate.
        /// </summary>
        private void AddCommand(string commandName, string commandCaption, string commandTooltip)
        {
            Command cmd;
            try
            {
                cmd = m_applicationObject.Commands.Item(GetCommandIndex(commandName), -1);
            }
            catch
            {
                cmd = null;
            }

            if (cmd == null)
            {
                var contexts = new object[0];
                ((Commands2)m_applicationObject.Commands).AddNamedCommand2(m_addInInstance, commandName, commandCaption,
                    commandTooltip, true, 59, ref contexts,
                    (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled,
                    (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
            }
        }

        private string GetCommandIndex(string commandName)
        {
            return string.Format("{0}.{1}", m_addInInstance.ProgID, commandName);
        }

        /// <summary>
        /// Buttons are appended after the last control (Count + 1). A null in commands adds nothing
        /// but makes the next real command begin a new group; several nulls in a row act as one,
        /// and a trailing null has no effect. The bar is made visible before it is returned.
        /// </summary>
        public CommandBar CreateToolBar(string toolbarName, params Command[] commands)
        {
            CommandBar bar = CommandBars.Add(toolbarName, MsoBarPosition.msoBarTop, Type.Missing, true);

            var addGroupAtStart = false;
            foreach (var command in commands)
            {
                if (command == null)
                {
                    addGroupAtStart = true;
                    continue;
                }

                var button = (CommandBarButton)command.AddControl(bar, bar.Controls.Count + 1);

                if (addGroupAtStart)
                {
                    button.BeginGroup = true;
                    addGroupAtStart = false;
                }

                SetImage(button, command);
                button.Style = MsoButtonStyle.msoButtonIconAndCaption;
            }

            bar.Visible = true;
            return bar;
        }

        /// <summary>
        /// Expects a menu element with a name attribute and a menuitems child. A child with a
        /// separator attribute sets a pending group break, children not named menuitem are skipped,
        /// and popup children become popups. Other items are looked up by their name element, and a
        /// command whose lookup throws is skipped.
        /// </summary>
        private CommandBar CreateToolBarFromXml(string resourceName)
        {
            // load the file defining the toolbar from the assembly
            CommandBar bar;
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            using (XmlTextReader reader = new XmlTextReader(stream))
            {
                // Setting XmlResolver to null stops the reader from resolving external resources,
                // such as DTDs, referenced by the document.
                reader.XmlResolver = null;
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);

                XmlNode n = doc.SelectSingleNode("//menu");
                string name = n.Attributes["name"].Value;
                bar = CommandBars.Add(name, MsoBarPosition.msoBarTop, Type.Missing, true);

                bool addSeparator = false;
                foreach (XmlNode child in n.SelectSingleNode("menuitems").ChildNodes)
                {
                    if (child.Attributes["separator"] != null)
                    {
                        addSeparator = true;
                        continue;
                    }

                    if (child.Name != "menuitem")
                        continue;

                    if (child.Attributes["popup"] != null)
                    {
                        AddPopupCommand(bar, child, addSeparator);
                        addSeparator = false;
                    }
                    else
                    {
                        Command command;
                        try
                        {
                            command = this[child.SelectSingleNode("name").InnerText];
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        var control = (CommandBarButton)command.AddControl(bar, bar.Controls.Count + 1);
                        if (addSeparator)
                        {
                            control.BeginGroup = true;
                            addSeparator = false;
                        }

                        SetImage(control, command);
                        control.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    }
                }
                reader.Close();
                stream.Close();
            }
            return bar;
        }

        /// <summary>
        /// Adds a popup control to the toolbar, with the caption from the node's text element, and
        /// fills the popup's own bar from its menuitems using the same separator and lookup rules
        /// as CreateToolBarFromXml. Nested popups are added to the toolbar passed in, not inside
        /// this popup.
        /// </summary>
        private void AddPopupCommand(CommandBar toolbar, XmlNode nodePopup, bool begingBroup)
        {
            var popup = (CommandBarPopup)toolbar.Controls.Add(MsoControlType.msoControlPopup);
            popup.BeginGroup = begingBroup;
            popup.Caption = nodePopup.SelectSingleNode("text").InnerText;

            XmlNode menuItems = nodePopup.SelectSingleNode("menuitems");
            bool addSeparator = false;
            foreach (XmlNode child in menuItems.ChildNodes)
            {
                if (child.Attributes["separator"] != null)
                {
                    addSeparator = true;
                    continue;
                }

                if (child.Name != "menuitem")
                    continue;

                if (child.Attributes["popup"] != null)
                {
                    AddPopupCommand(toolbar, child, addSeparator);
                    addSeparator = false;
                }
                else
                {
                    Command command;
                    try
                    {
                        command = this[child.SelectSingleNode("name").InnerText];
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    // Items go into the popup's own command bar, after its current controls.
                    var control = (CommandBarButton)command.AddControl(popup.CommandBar, popup.Controls.Count + 1);
                    if (addSeparator)
                    {
                        control.BeginGroup = true;
                        addSeparator = false;
                    }
                    SetImage(control, command);
                    control.Style = MsoButtonStyle.msoButtonIconAndCaption;
                }
            }
        }

        /// <summary>
        /// The picture is applied with SetControlPictureWithMask, so the image is used as it is,
        /// without the 16x16 preparation in AddInMenuItemBase.
        /// </summary>
        private void SetImage(CommandBarButton toolBarButton, Command command)
        {
            Image image = GetCommandImage(command.Name);

            if (image != null)
            {
                AddInMenuItemBase.SetControlPictureWithMask(toolBarButton, image);
            }
        }

        private Image GetCommandImage(string commandName)
        {
            return null;
        }
    }
}
