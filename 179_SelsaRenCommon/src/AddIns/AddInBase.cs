/*
 * Reads an add-in's identity from its assembly's attributes and serves it through the add-in
 * interface. The title, description and GUID are read once in the constructor and kept in
 * read-only fields. Version and file location are read from the assembly on each access.
 * Subclasses supply the activation manager. Removability starts as true and can be changed freely,
 * while the started flag can only be raised, never cleared.
 */
using System;
using System.Reflection;
using SelsaRen.Common.Activation;

namespace SelsaRen.Common.AddIns
{
    /// <summary>
    /// Base implementation of IAddIn interface.
    /// Metadata such as AddIn name, version, GUID is taken
    /// from specific assembly attributes
    /// </summary>
    public abstract class AddInBase : IAddIn
    {
        /// <summary>
        /// Kept after construction so that Version and FileName can query the assembly on demand.
        /// </summary>
        private readonly Assembly assembly;
        private readonly Guid guid;
        private readonly string description;
        private readonly string name;
        /// <summary>
        /// Add-ins count as removable unless a caller sets IsRemovable to false.
        /// </summary>
        private bool removable = true;
        private bool hasBeenStarted;

        /// <summary>
        /// The title, description and GUID attributes are checked in that order, and the first one
        /// missing throws ApplicationException, so no instance exists without all three.
        /// </summary>
        protected AddInBase(Assembly asm)
        {
            assembly = asm;
            object[] attributes = asm.GetCustomAttributes(
                                         typeof(AssemblyTitleAttribute),
                                         false);
            if (attributes.Length > 0)
            {
                // Only the first matching attribute is used if several are returned.
                name = ((AssemblyTitleAttribute)attributes[0]).Title;
            }
            else
            {
                throw new ApplicationException("Addin name is missed.");
            }

            attributes = asm.GetCustomAttributes(
                                     typeof(AssemblyDescriptionAttribute),
                                     false);
            if (attributes.Length > 0)
            {
                description = ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
            else
            {
                throw new ApplicationException("Addin description is missed.");
            }

            attributes = asm.GetCustomAttributes(
                                     typeof(System.Runtime.InteropServices.GuidAttribute),
                                     false);
            if (attributes.Length > 0)
            {
                // The attribute holds the GUID as text, so a value that does not parse as a GUID
                // makes the Guid constructor throw FormatException here.
                guid = new Guid(((System.Runtime.InteropServices.GuidAttribute)attributes[0]).Value);
            }
            else
            {
                throw new ApplicationException("Addin ID is missed.");
            }
        }

        /// <summary>
        /// Returns instance of ActivationManager class to work with
        /// options, attributes and commands
        /// </summary>
        public abstract ActivationManager Manager
        {
            get;
        }

        #region IAddIn Members

        /// <summary>
        /// IAddIn.ID implementation.
        /// </summary>
        public Guid ID
        {
            get
            {
                return guid;
            }
        }


        /// <summary>
        /// IAddIn.Name implementation.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }


        /// <summary>
        /// IAddIn.Description implementation.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
        }


        /// <summary>
        /// IAddIn.Version implementation.
        /// </summary>
        public Version Version
        {
            get
            {
                // Not cached: each get calls GetName() again on the stored assembly.
                return assembly.GetName().Version;
            }
        }


        /// <summary>
        /// IAddIn.FileName implementation.
        /// </summary>
        public string FileName
        {
            get
            {
                return assembly.Location;
            }
        }


        /// <summary>
        /// IAddIn.IsRemovable implementation.
        /// </summary>
        public bool IsRemovable
        {
            set
            {
                removable = value;
            }

            get
            {
                return removable;
            }
        }


        /// <summary>
        /// IAddIn.HasBeenStarted implementation.
        /// </summary>
        public bool HasBeenStarted
        {
            get
            {
                return hasBeenStarted;
            }

            set
            {
                // Works as a one-way latch. Passing false throws ArgumentException, so once the
                // flag is true it stays true, and setting true again has no further effect.
                if(!value)
                    throw new ArgumentException();

                hasBeenStarted = value;
            }
        }


        #endregion IAddIn Member
    }
}
