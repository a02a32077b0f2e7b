/*
 * Locates the SQL script editor behind an IDE document window, using the EnvDTE window collection
 * or Win32 window handles depending on the IDE and version recorded in Wrapper.
 * GetSqlEditorFromWindow picks the route. The SSMS route goes through GetEditorForScriptWindow,
 * which either walks the MDIClient, EzMdiContainer, DockingView and GenericPane chain by caption
 * or searches every descendant window for a control named SqlScriptEditorControl. Native handles
 * become WinForms controls through Control.FromHandle, which gives null for windows that are not
 * WinForms controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Extensibility.Enums;
using EnvDTE;

namespace SelsaRen.Common.Extensibility.Utils
{
	internal class QueryHelper
	{
		/// <summary>
		/// Takes the first child window of the given window, of any class, as the editor.
		/// </summary>
		internal static Control FindScriptEditor(IntPtr scriptWindowHandle)
		{
			var sqlScriptEditorHandle = FindScriptEditorHandle(scriptWindowHandle);
			return Control.FromHandle(sqlScriptEditorHandle);
		}

		/// <summary>
		/// Returns IntPtr.Zero as soon as a level of the chain is missing, rather than throwing.
		/// </summary>
		internal static IntPtr FindScriptEditorHandle(IntPtr ideWindowHandle, string scriptWindowCaption)
		{
			//Loop through child windows: can't use Wrapper because for SSMS it returns SQLWorkbeanchWindow for both IDE and Script Windows handle
			if (ideWindowHandle == IntPtr.Zero)
				return IntPtr.Zero;

			var mdiClientHandle = NativeMethods.FindWindowEx(ideWindowHandle, IntPtr.Zero, "MDIClient", null);
			if (mdiClientHandle == IntPtr.Zero)
				return IntPtr.Zero;

			var ezMdiContainerWindowHandles = FindChildWindowHandles(mdiClientHandle, "EzMdiContainer");
			var sqlScriptEditorHandle = FindScriptEditorHandle(ezMdiContainerWindowHandles, scriptWindowCaption);

			return sqlScriptEditorHandle;
		}

		internal static Control FindScriptEditorSSMS(IntPtr ideWindowHandle, string scriptWindowCaption)
		{
			var sqlScriptEditorHandle = FindScriptEditorHandle(ideWindowHandle, scriptWindowCaption);
			return Control.FromHandle(sqlScriptEditorHandle);
		}

		/// <summary>
		/// The list reaches the native callback through a GCHandle so that EnumWindow can recover
		/// it, and the handle is freed in finally even if enumeration throws. EnumChildWindows
		/// visits descendants at every depth, not just direct children.
		/// </summary>
		internal static IEnumerable<IntPtr> GetChildWindows(IntPtr parent)
		{
			var resultWindowsGCHandle = new List<IntPtr>();
			var listHandler = GCHandle.Alloc(resultWindowsGCHandle);
			try
			{
				NativeMethods.EnumWindowProc childProc = EnumWindow;
				NativeMethods.EnumChildWindows(parent, childProc, GCHandle.ToIntPtr(listHandler));
			}
			finally
			{
				if (listHandler.IsAllocated)
					listHandler.Free();
			}
			return resultWindowsGCHandle;
		}

		internal static Control GetEditorForScriptWindow(Wrapper wrapper, Window scriptWindow)
		{
			//SSMS 2008
			if (wrapper.Version < 2010)
			{
				var ssmsHandle = wrapper.MainWindowHandle;
				var windowCaption = scriptWindow.Caption;
				return FindScriptEditorSSMS(ssmsHandle, windowCaption);
			}

			//SSMS 2010 or VSSSDT
			var scriptWindowChildWindows = GetChildWindows((IntPtr)scriptWindow.HWnd);

			// The first descendant whose WinForms control name is SqlScriptEditorControl wins;
			// errors while reading the name are ignored and the search goes on.
			foreach (var handle in scriptWindowChildWindows)
			{
				var editor = Control.FromHandle(handle);

				if (editor != null)
				{
					try
					{
						if (editor.Name == "SqlScriptEditorControl")
							return editor;
					}
					catch
					{
					}
				}
			}

			return null;
		}

		#region "Helper methods"
		/// <summary>
		/// The kind of result depends on the route: the tabbed editor pane's Object for VS version
		/// 11 and later, a Control for VS 10 and SSMS, and null for other IDEs or VS versions below
		/// 10.
		/// </summary>
		internal static object GetSqlEditorFromWindow(Wrapper wrapper, Window window)
		{
			if (wrapper.IDE == IDE.VS)
			{
				if (wrapper.Version >= 11) 
				{
					if (window.Object == null)
						return null;
					// Among the windows in the same collection, skips Team Explorer windows and
					// those without an Object, and keeps those whose Object prints as the tabbed
					// editor pane type. It matches by document full name when both windows have a
					// document, otherwise by trimmed caption, and returns the first match's
					// Object.
					var editor = window.Collection.Cast<Window>()
						.Where(tempWindow => !tempWindow.Caption.Contains("Team Explorer") && tempWindow.Object != null)
						.Where(tempWindow => tempWindow.Object.ToString() == "Microsoft.VisualStudio.Data.Tools.SqlEditor.UI.TabbedEditor.SqlEditorTabbedEditorPane")
						.Where(tempWindow => tempWindow.Document != null && window.Document != null ? tempWindow.Document.FullName == window.Document.FullName : tempWindow.Caption.Trim() == window.Caption.Trim()).Select(tempWindow => tempWindow.Object).FirstOrDefault();
					return editor;
				}
				else if (wrapper.Version == 10)
				{
					return FindScriptEditor((IntPtr)window.HWnd);
				}
			}
			else if (wrapper.IDE == IDE.SSMS)
			{
				return GetEditorForScriptWindow(wrapper, window);
			}

			return null;
		}

		/// <summary>
		/// Callback for EnumChildWindows: adds each handle to the list behind the GCHandle and
		/// returns true so enumeration continues.
		/// </summary>
		private static bool EnumWindow(IntPtr handle, IntPtr pointer)
		{
			var gcHandle = GCHandle.FromIntPtr(pointer);

			if (!(gcHandle.Target is List<IntPtr> list))
				throw new InvalidCastException("GCHandle Target could not be cast as List<IntPtr>");

			list.Add(handle);

			return true;
		}

		/// <summary>
		/// Walks the children of one class under the parent and returns the first whose title
		/// contains the caption part, or IntPtr.Zero when none does. The buffer holds titleLength
		/// characters, and GetWindowText is given one more for the terminating null; an empty
		/// caption part matches the first child.
		/// </summary>
		private static IntPtr FindChildWindowHandle(IntPtr parentHandle, string childClassName, string childCaptionPart)
		{
			var childHandle = NativeMethods.FindWindowEx(parentHandle, IntPtr.Zero, childClassName, null);
			while (childHandle != IntPtr.Zero)
			{
				int titleLength = NativeMethods.GetWindowTextLength(childHandle);
				var stringBuilder = new StringBuilder(titleLength);
				NativeMethods.GetWindowText(childHandle, stringBuilder, titleLength + 1);
				if (stringBuilder.ToString().Contains(childCaptionPart))
					break;
				childHandle = NativeMethods.FindWindowEx(parentHandle, childHandle, childClassName, null);
			}
			return childHandle;
		}

		/// <summary>
		/// Collects every direct child of the class by asking FindWindowEx for the next one after
		/// the last found, until it returns IntPtr.Zero.
		/// </summary>
		private static IEnumerable<IntPtr> FindChildWindowHandles(IntPtr parentHandle, string childClassName)
		{
			var result = new List<IntPtr>();
			var childHandle = NativeMethods.FindWindowEx(parentHandle, IntPtr.Zero, childClassName, null);
			while (childHandle != IntPtr.Zero)
			{
				result.Add(childHandle);
				childHandle = NativeMethods.FindWindowEx(parentHandle, childHandle, childClassName, null);
			}
			return result;
		}

		/// <summary>
		/// Tries each EzMdiContainer in order, needing a DockingView and then a GenericPane whose
		/// titles contain the caption, and returns the pane's first child of any class; containers
		/// missing a level are skipped.
		/// </summary>
		private static IntPtr FindScriptEditorHandle(IEnumerable<IntPtr> ezMdiContainerWindowHandles, string scriptWindowCaption)
		{
			foreach (var ezMdiContainerWindowHandle in ezMdiContainerWindowHandles)
			{
				var dockingViewWindowHandle = FindChildWindowHandle(ezMdiContainerWindowHandle, "DockingView", scriptWindowCaption);
				if (dockingViewWindowHandle == IntPtr.Zero)
					continue;

				var genericPaneWindowHandle = FindChildWindowHandle(dockingViewWindowHandle, "GenericPane", scriptWindowCaption);
				if (genericPaneWindowHandle == IntPtr.Zero)
					continue;
				var sqlScriptEditorHandle = NativeMethods.FindWindowEx(genericPaneWindowHandle, IntPtr.Zero, null, null);
				if (sqlScriptEditorHandle != IntPtr.Zero)
					return sqlScriptEditorHandle;
			}

			return IntPtr.Zero;
		}

		private static IntPtr FindScriptEditorHandle(IntPtr scriptWindowHandle)
		{
			return NativeMethods.FindWindowEx(scriptWindowHandle, IntPtr.Zero, null, null);
		}
		#endregion
	}
}
