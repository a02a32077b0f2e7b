/*
 * Keeps the single, lazily created OptionsDialogForm instance for this partial class.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;
using DmiEventArgs = SelsaRen.SourceControlTool.Options.Internal.SourceControlOptionsInternal.DmiEventArgs;
using Locale = SelsaRen.Common.SourceControl.Properties.Resources;

namespace SelsaRen.SourceControlTool.Options
{
    /// <summary>
    /// Options dialog for SelsaRen Source Control Tool
    /// </summary>
    public partial class OptionsDialogForm : XtraForm, IUpdaterOptions
    {
		/// <summary>
		/// The form is built on the first access to Value, and only once; the default Lazy mode
		/// makes that construction thread-safe.
		/// </summary>
		private static readonly Lazy<OptionsDialogForm> m_instance = 
			new Lazy<OptionsDialogForm>(()=> { return new OptionsDialogForm(); });
    }//class
}//ns
