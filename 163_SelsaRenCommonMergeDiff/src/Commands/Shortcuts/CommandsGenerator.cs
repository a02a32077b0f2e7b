using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SelsaRen.Common.MergeDiff.Configuration;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.MergeDiff.Commands.Shortcuts
{
    /// <summary>
    /// Finds one CommandsGeneratorBase subclass by reflection across all loaded assemblies and
    /// creates it on first use. The setter can supply a generator directly.
    /// </summary>
    public static class CommandsFactory
    {
        private static CommandsGeneratorBase s_generator = null;

        public static Dictionary<string, DelegateCommand> AllCommands
        {
            get
            {
                // Callers get an empty dictionary rather than null when no generator could be
                // built.
                if (Generator == null) { return new Dictionary<string, DelegateCommand>(); }
                return Generator.AllCommands;
            }
        }
        public static CommandsGeneratorBase Generator
        {
            get
            {
                // While s_generator stays null, every access scans all assemblies again.
                if (s_generator == null)
                {
                    try
                    {
                        // Search for the class CommandsGenerator
                        IEnumerable<Type> commandsGenerators = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => LoadableTypes(a))
                                                       .Where(IsGenerator);
                        if (commandsGenerators.Count() == 0) { throw new Exception("Cannot find an Commands Generator. Consider implementing the CommandsGeneratorBase class"); }

                        // Takes the first match, which needs a public parameterless constructor.
                        // Any failure in discovery or construction is caught and leaves the
                        // property returning null.
                        s_generator = commandsGenerators.First().GetConstructor(new Type[0] { }).Invoke(new object[0] { }) as CommandsGeneratorBase;
                    }
                    catch (Exception ex) { }
                }

                return s_generator;
            }
            set
            {
                s_generator = value;
            }
        }

        ///<summary>
        /// Find in all commands the related one with Id. 
        ///</summary>
        /// <summary>
        /// The types of the assembly that load here; an assembly with a type whose base the runtime lacks still
        /// gives its other types.
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// A type of a partly loadable assembly can fail to load when it is checked (a field's type the runtime
        /// lacks); it is no generator, and the search goes on (else no generator is found and the viewer registers
        /// its undo and redo shortcuts without ids).
        /// </summary>
        private static bool IsGenerator(Type type)
        {
            try
            {
                return typeof(CommandsGeneratorBase).IsAssignableFrom(type) && type != typeof(CommandsGeneratorBase);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        public static DelegateCommand FromId(string id)
        {
            if (Generator == null) { return null; }
            return Generator.FromId(id);
        }

        public static string GetDefaultId(this DelegateCommand command)
        {
            // Gives null when the command is not a value in AllCommands.
            return AllCommands.FirstOrDefault(p => p.Value.Equals(command)).Key;
        }

        ///<summary>
        /// Split the Id in words
        ///</summary>
        public static string GetDefaultName(this DelegateCommand command)
        {
            // Inserts a space at each lower-to-upper case change, e.g. "exportTablesCommand"
            // becomes "export Tables Command".
            return Regex.Replace(GetDefaultId(command), "([a-z])([A-Z])", "$1 $2");
        }
    }
}
