/*
 * Exposes a product's name, version, activation manager and update manifest location to the
 * updater.
 */
using System;
using System.Windows.Forms;

using SelsaRen.Common.Activation;

namespace SelsaRen.Common.UpdaterService
{
	public interface IProductInfo
	{
		string Name { get; }
		ActivationManager ActivationManager { get; }
		Version Version { get; }
		string UpdateManifestLocation { get; }
	}
}
