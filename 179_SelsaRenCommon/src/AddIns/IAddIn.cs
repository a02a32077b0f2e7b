using System;
using System.Drawing;
using SelsaRen.Common.Activation;

namespace SelsaRen.Common.AddIns
{
    /// <summary>
    /// Interface implemented by the custom add-ins.
    /// </summary>
    public interface IAddIn
    {
        /// <summary>
        /// Gets the Guid that identifies the add-in.
        /// </summary>
        /// <value>The Guid that identifes the add-in.</value>
        Guid ID { get; }

        /// <summary>
        /// Gets the name of the add-in.
        /// </summary>
        /// <value>The name of the add-in.</value>
        string Name { get; }

        /// <summary>
        /// Gets the description of the add-in.
        /// </summary>
        /// <value>The description of the add-in.</value>
        string Description { get; }

        /// <summary>
        /// Gets the version of the add-in.
        /// </summary>
        /// <value>The version of the add-in.</value>
        Version Version { get; }

        /// <summary>
        /// Gets the activation manager that is used to determine if the add-in is registered.
        /// </summary>
        /// <value>The activation manager that is used to determine if the add-in is registered.</value>
        ActivationManager Manager { get; }

        /// <summary>
        /// Gets the filename of the add-in.
        /// </summary>
        /// <value>The filename of the add-in.</value>
        string FileName { get; }

        /// <summary>
        /// Gets or sets the value indicating whether the add-in is removable from the LicenseOther.dat.
        /// </summary>
        bool IsRemovable { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether the add-in has been started.
        /// </summary>
        bool HasBeenStarted { get; set; }
    }


    /// <summary>
    /// Interface implemented by the add-in manager.
    /// </summary>
    public interface IAddInManager
    {
        /// <summary>
        /// Gets the available add-ins.
        /// </summary>
        /// <value>The available add-ins.</value>
        IAddIn[] AvailableAddIns { get; }

        /// <summary>
        /// Registers the specified add-in. This is done by copying the add-in key from the
        /// supplied file over to the LicenseOther.dat file. The method will check the contents
        /// of the license file to ensure the add-in is only registered once and it will also
        /// restart the application to make it useable.
        /// </summary>
        /// <param name="fileName">The name of the file containing the license(s).</param>
        /// <param name="restartRequired">Indicates whether a restart is required.</param>
        /// <param name="error">If not null and not empty, contains info about the error off the method execution.</param>
        /// <returns>The identifier for the add-in.</returns>
        IAddIn RegisterAddIn(string fileName, out bool restartRequired, out string error);

        /// <summary>
        /// Removes the specified add-in. This is done by removing the key from
        /// the LicenseOther.dat file. The method will restart the application
        /// to disable the module from being used.
        /// </summary>
        /// <param name="addInToRemove">The add-in to be removed.</param>
        /// <param name="restartRequired">Indicates whether a restart is required.</param>
        /// <param name="error">If not null and not empty, contains info about the error off the method execution.</param>
        void RemoveAddIn(IAddIn addInToRemove, out bool restartRequired, out string error);

        /// <summary>
        /// Gets the default directory that is used for add-in management.
        /// </summary>
        /// <value>The default directory that is used for add-in management.</value>
        string DefaultDirectory { get; }

        /// <summary>
        /// Gets the default logo for the specified add-in.
        /// </summary>
        /// <param name="addin">The add-in for which to get the logo.</param>
        Image GetLogo(IAddIn addin);

        /// <summary>
        /// Gets the default icon for the specified add-in.
        /// </summary>
        /// <param name="addin">The add-in for which to get the icon.</param>
        Icon GetIcon(IAddIn addin);
    }
}
