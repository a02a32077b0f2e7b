using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.MergeDiff.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;
using System;
using SelsaRen.Common.MergeDiff.UI;

namespace SelsaRen.Common.MergeDiff.Commands.Shortcuts
{
    /// <summary>
    /// Shortcut bindings, each scoped to the Type.Name of the UserControlBase it applies to.
    /// </summary>
    public class ShortcutsCollection
    {
        public ShortcutsCollection()
        {
            Items = new List<ShortcutItem>();
        }

        [XmlIgnore]
        public Keys this[string id, string focusedView]
        {
            get
            {
                // Case-sensitive match on both values. focusedView and each item's Id must be
                // non-null.
                ShortcutItem item = Items.FirstOrDefault(itm => itm.Id.Equals(id) && focusedView.Equals(itm.FocusedViewType));

                // Keys.None means no binding exists for this id and view.
                return item != null ? item.BindingKey : Keys.None;
            }
        }

        /// <summary>
        /// List of shortcut settings
        /// </summary>
        public List<ShortcutItem> Items { get; set; }

        /// <summary>
        /// Creates a copy of the current instance
        /// </summary>
        public ShortcutsCollection Clone()
        {
            ShortcutsCollection clone = new ShortcutsCollection();

            foreach (ShortcutItem si in Items)
            {
                clone.Items.Add(si.Clone());
            }

            return clone;
        }

        /// <summary>
        /// Find in the shortcut collection the command related with the indicated keyData
        /// and execute it
        /// </summary>
        /// <param name="keyData"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool ExecuteCommand(Keys keyData, UserControlBase context)
        {
            try
            {
                // Matches the exact key combination and the context's short type name, without
                // namespace. Several items can match, and the first one that executes wins.
                foreach (ShortcutItem item in Items.Where(item => item.BindingKey == keyData && item.FocusedViewType == context.GetType().Name))
                {
                    if (item == null) { continue; }

                    if (item.Command == null) // In case the Command instance is missing, rebuild based on the commands ID,
                                              //because the property don't know his value when deserializing
                    {
                        // The Id is taken as the name of a public property of the context. Items
                        // that don't resolve are skipped, so later matches still get a chance.
                        var property = context.GetType().GetProperty(item.Id);

                        if (property == null) { continue; }

                        DelegateCommand command = property.GetValue(context, null) as DelegateCommand;

                        if (command == null) { continue; }

                        var foundCommand = command.CreateNewInstanceIfNecessary();

                        // A command that cannot run does not end the search; the next matching
                        // item is tried.
                        if (!foundCommand.CanExecute()) { continue; }

                        foundCommand.Execute();
                        return true;
                    }
                    else
                    {
                        DelegateCommand foundCommand = item.Command.CreateNewInstanceIfNecessary();

                        if (foundCommand.CanExecute())
                        {
                            foundCommand.Execute();
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the search, and the method then returns false as if nothing
                // ran.
                Console.WriteLine("Error on executing command (" + keyData.ToString() + " - " + context.GetType() +
                    "): " + ex.Message);
            }

            // False means no matching item executed a command.
            return false;
        }

        /// <summary>
        /// Find in the list an item with indicated id
        /// </summary>
        /// <param name="id">The commands identification</param>
        /// <param name="focusedView">The form when the command is related</param>
        /// <returns></returns>
        public ShortcutItem GetShortcutItem(string id, string focusedView)
        {
            // The view comparison tolerates items without a FocusedViewType. The indexer calls
            // Equals on the argument instead.
            return Items.FirstOrDefault(itm => itm.Id.Equals(id) && string.Equals(itm.FocusedViewType, focusedView));
        }

        ///<summary>
        /// Read the shortcuts settings file and transform it into a collection
        /// </summary>
        public static ShortcutsCollection Load(string path)
        {
            string message = null;

            return Load(path, out message);
        }

        /// <param name="path">The filepath to load the file from</param>
        /// <param name="errorMessage">The error message if any</param>
        /// <returns></returns>
        public static ShortcutsCollection Load(string path, out string errorMessage)
        {
            //try to load the shortcuts collection from the specified file
            ShortcutsCollection result = SerializerHelper.LoadFromFile<ShortcutsCollection>(path, out errorMessage);
            //before returning the collection, update the shortcuts
            result.UpdateShortcuts();

            // UpdateShortcuts has added an entry for each generator command the file did not
            // reference.
            return result;
        }

        /// <summary>
        /// Add or update the command into the collection
        /// </summary>
        /// <param name="userControlType">The control where the command will be executed.
        /// Indicate the owner instance via type (father)</param>
        /// <param name="commandPropertyName">The property of the class (userControlType)
        /// that return the command instance to execute</param>
        /// <param name="defaultKeyBinding">The default shortcut of the command</param>
        public void RegisterCommand(Type userControlType, string commandPropertyName,
            Keys defaultKeyBinding = Keys.None)
        {
            //Check the parameters
            if (!typeof(UserControlBase).IsAssignableFrom(userControlType))
            {
                // userControlType must derive from UserControlBase, because ExecuteCommand
                // resolves Ids against the focused control.
                throw new ArgumentException("An object of type " + typeof(UserControlBase).FullName + " is expected",
                    "userControlType");
            }

            PropertyInfo pi = userControlType.GetProperty(commandPropertyName);
            // The property must be public and DelegateCommand-typed, since ExecuteCommand later
            // looks it up by this name.
            if (pi == null || !typeof(DelegateCommand).IsAssignableFrom(pi.PropertyType))
            {
                throw new ArgumentException(userControlType.FullName +
                                            " doesn't contains a property of type " + typeof(DelegateCommand).FullName +
                                            " named " + commandPropertyName);
            }

            // An existing item counts only when both Id and binding match, whatever its view. The
            // same Id with another key is added again.
            bool ContainertIndicatedCommand = Items.Any(
            s => s.Id.Equals(commandPropertyName) &&
                    s.BindingKey == defaultKeyBinding);

            if (!ContainertIndicatedCommand)
            {
                // The item goes into Configuration.INSTANCE.Shortcuts.Items. That list is this
                // collection's Items only when this instance is the configured one.
                Configuration.Configuration.INSTANCE.Shortcuts.Items.Add(new ShortcutItem()
                {
                    Id = commandPropertyName,
                    FocusedViewType = userControlType.Name,
                    BindingKeyText = AllowedShortcuts.GetStringFromKey(defaultKeyBinding)
                });
            }
        }

        /// <summary>
        /// Add or update the command into the collection
        /// </summary>
        /// <param name="userControlType">The control where the command will be executed. Indicate the owner instance via type (father)</param>
        /// <param name="command">The command to register</param>
        /// <param name="commandID">Hiden parameter. The commanmd ID to store. Use it only if the generation the id fails.</param>
        /// <param name="defaultKeyBinding">The default shortcut of the command</param>
        public void RegisterCommand(Type userControlType, DelegateCommand command,
            Keys defaultKeyBinding = Keys.None, string commandID = null)
        {
            //Check the parameters
            if (!typeof(UserControlBase).IsAssignableFrom(userControlType))
            {
                throw new ArgumentException("An object of type " + typeof(UserControlBase).FullName + " is expected",
                    "userControlType");
            }

            try
            {
                // commandID takes precedence. GetDefaultId gives null for a command outside
                // AllCommands.
                string id = commandID ?? command.GetDefaultId();
                // Duplicates are checked by Id alone across all views, so a second control type
                // registering the same Id adds nothing.
                if (!Items.Any(item => item.Id.Equals(id)))
                {
                    Items.Add(new ShortcutItem()
                    {
                        Id = id,
                        FocusedViewType = userControlType.Name,
                        BindingKeyText = AllowedShortcuts.GetStringFromKey(defaultKeyBinding)
                    });
                }
                
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Adds one unbound entry for each generator command that no item references yet. These
        /// entries have no FocusedViewType, so ExecuteCommand ignores them until one is set.
        /// </summary>
        public void UpdateShortcuts()
        {
            foreach (DelegateCommand command in CommandsFactory.AllCommands.Values)
            {
                if (!Items.Select(item => item.Command).Contains(command))
                {
                    if (command != null)
                    {
                        // Initializers run in order. Setting Id after Command replaces Command
                        // with whatever FromId returns.
                        Items.Add(new ShortcutItem()
                        {
                            Command = command,
                            Id = command.GetDefaultId(),
                            Name = command.GetDefaultName()
                        });
                    }
                }
            }
        }
    }
}
