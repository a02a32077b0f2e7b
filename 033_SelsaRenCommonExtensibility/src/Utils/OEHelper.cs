/*
 * Finds an Object Explorer node for a URN string by reflecting over the Object Explorer assemblies
 * loaded in the app domain. OEFindNode walks each hierarchy's root item, and GetUrnStack turns the
 * URN into a stack ordered from the root down. FindItem matches the top URN against the root and
 * hands off to FindItem2, which asks the node's INodeFinder service through FindItem4 and
 * otherwise descends into children. The FindItem methods call each other recursively and share
 * progress only through the stack, which they pop, so CopyStack gives each branch its own copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using SelsaRen.Common.Extensibility.Windows;

namespace SelsaRen.Common.Extensibility.Utils
{
	internal class OEHelper
	{
		internal static object OEFindNode(ObjectExplorer oe, string urn)
		{
			// Assemblies are picked by name fragment; the first loaded assembly whose name
			// contains the fragment is used.
			Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetName().Name.Contains("ObjectExplorer"));
			Type objectExplorerService = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetName().Name.Contains("SqlWorkbench.Interfaces"))
				.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService");
			Type notifyHandlerType = assembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.NotifyHandler");
			object itemChangedHandler = notifyHandlerType.GetProperty("ItemChangedHandler", (BindingFlags.Static | BindingFlags.Public)).GetValue(null);
			IEnumerable hierarchies = ReflectionHelper.GetProperty(oe.GetObjectExplorerView(), "Hierarchies") as IEnumerable;
			object objectExplorerService1 = oe.ServiceProvider.GetServiceLocal(objectExplorerService);

			// A fresh stack is built for each hierarchy because the search pops it.
			foreach (object item in hierarchies)
			{
				// Value.Root.ContainedItem is the starting node for this hierarchy.
				object contextNode = ReflectionHelper.GetProperty(ReflectionHelper.GetProperty(ReflectionHelper.GetProperty(item, "Value"), "Root"), "ContainedItem");
				MethodInfo findItemMethod = itemChangedHandler.GetType().GetMethod("FindItem");
				Stack<Urn> stackUrn = GetUrnStack(urn);
				object result = FindItem(contextNode, stackUrn);
				// The found item's Context is returned, not the item itself; null means no
				// hierarchy held a match.
				if (result != null)
					return ReflectionHelper.GetProperty(result, "Context");
			}

			return null;
		}

		/// <summary>
		/// Returns a stack with the same pop order as the original and leaves the original
		/// untouched. The Stack constructor enumerates in pop order and pushes, which reverses the
		/// order, and popping into a second stack reverses it again. For example, a stack popping
		/// A, B, C gives a copy popping C, B, A, then an inverted stack popping A, B, C.
		/// </summary>
		private static Stack<Urn> CopyStack(Stack<Urn> originalStack)
		{
			var _stackCopy = new Stack<Urn>(originalStack);
			var _invertedStack = new Stack<Urn>();
			while (_stackCopy.Count > 0)
			{
				_invertedStack.Push(_stackCopy.Pop());
			}

			return _invertedStack;
		}

		private static object FindItem(object root, Stack<Urn> stack)
		{
			// Pops one URN and compares it, ignoring case, with the root node's Context.Context
			// string; an empty stack or a mismatch gives null.
			if (stack.Count > 0)
			{
				var temp = stack.Pop();
				string s = ReflectionHelper.GetProperty(ReflectionHelper.GetProperty(root, "Context"), "Context") as string;
				if (String.Compare(s, temp.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
				{
					// The last URN has matched, so the root itself is the result.
					if (stack.Count == 0)
						return root;

					// When the match differs only in case, every remaining URN that starts with
					// the node's string has that prefix rewritten to the node's casing; the
					// copy-then-invert keeps the pop order.
					if (s != temp.ToString())
					{
						var _stackCopy = new Stack<Urn>(stack);
						var _invertedStack = new Stack<Urn>();
						while (_stackCopy.Count > 0)
						{
							string _result = _stackCopy.Pop().ToString();
							if (_result.StartsWith(s, StringComparison.OrdinalIgnoreCase))
								_result = s + _result.Substring(s.Length);
							_invertedStack.Push(new Urn(_result));
						}

						stack = _invertedStack;
					}

					// The URN just matched becomes parentUrn for the deeper search.
					object result = FindItem2(root, stack, temp);
					if (result != null)
						return result;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Searches below root for the URN on top of the stack. First it asks the node's
		/// INodeFinder with that URN. Failing that, it recurses into each child whose context
		/// equals parentUrn, pushing the popped URN back onto a copy. Failing that, it pops the
		/// remaining URNs one by one and tries each through the finder. Exceptions from any
		/// reflected call are swallowed and give null.
		/// </summary>
		private static object FindItem2(object root, Stack<Urn> stack, Urn parentUrn)
		{
			Urn urn;
			if (root != null && stack.Count > 0)
			{
				try
				{
					// Children are read before the pop, with the argument 0 passed as is.
					object obj = ReflectionHelper.InvokeWithResult(root, "GetChildren", 0);
					urn = stack.Pop();
					Type t = null;
					t = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetName().Name.Contains("ObjectExplorer"))
						.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeFinder");
					object nodeFinder = ReflectionHelper.InvokeWithResult(root, "GetService", t);
					if (nodeFinder != null)
					{
						object result = FindItem4(nodeFinder, (string)urn, stack);
						if (result != null)
							return result;

						if (ReflectionHelper.InvokeWithResult(obj, "GetEnumerator") is IEnumerator enumerator)
						{
							try
							{
								while (enumerator.MoveNext())
								{
									object current = ReflectionHelper.GetProperty(enumerator, "Current");
									// The child's context string is turned into a Urn before it is
									// compared with parentUrn.
									if ((Urn)ReflectionHelper.GetProperty(ReflectionHelper.GetProperty(current, "Context"), "Context").ToString() == parentUrn)
									{
										var _stackCopy = CopyStack(stack);
										_stackCopy.Push(urn);
										result = FindItem2(current, _stackCopy, parentUrn);
										if (result != null)
											return result;
									}
								}
							}
							finally
							{
								(enumerator as IDisposable)?.Dispose();
							}
						}

						// The child recursion worked on copies, so this stack still holds the
						// deeper URNs, and each one is tried in turn against the same finder.
						while (stack.Count > 0)
						{
							urn = stack.Pop();
							result = FindItem4(nodeFinder, (string)urn, stack);
							if (result != null)
								return result;
						}
					}
				}
				catch (Exception)
				{
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Asks the finder for built nodes matching the URN and takes each node's INavigableItem
		/// service. With no URNs left, the first such item is the result. Otherwise FindItem2
		/// continues below it with a copy, so the next built node still sees the full stack.
		/// </summary>
		private static object FindItem4(object nodeFinder, string urn, Stack<Urn> stack)
		{
			if (nodeFinder != null)
			{
				object result = ReflectionHelper.InvokeWithResult(nodeFinder, "FindBuiltNodes", urn);
				if (result != null)
				{
					IEnumerable builtNodes = result as IEnumerable;
					Type t1 = null;
					t1 = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetName().Name.Contains("SqlWorkbench.Interfaces"))
						.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INavigableItem");
					foreach (object builtNode in builtNodes)
					{
						object navigableItem = ReflectionHelper.InvokeWithResult(builtNode, "GetService", t1);
						if (navigableItem != null)
						{
							if (stack.Count == 0)
								return navigableItem;

							var _stackCopy = CopyStack(stack);
							var _result = FindItem2(navigableItem, _stackCopy, (Urn)urn);
							if (_result != null)
								return _result;
						}
					}
				}
            }

			return null;
		}

		/// <summary>
		/// Builds the URN stack that FindItem pops, root first; a null context throws
		/// ArgumentNullException.
		/// </summary>
		private static Stack<Urn> GetUrnStack(string context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			Stack<Urn> urnStack = new Stack<Urn>();
			List<Urn> list = new List<Urn>();
			Urn urn1 = new Urn(context);
			char[] separator = new char[] { '\n' };
			// The URN text is split on newlines; a second line makes it a table rename, handled
			// below.
			string[] strArray = urn1.ToString().Split(separator);
			if (strArray.Length > 1)
			{
				// index starts at 1 and is decremented before use, so only the first line is
				// walked: list gets that URN followed by each parent up to the root, deepest
				// first.
				int index = 1;
				while (index > 0)
				{
					index--;
					for (Urn urn2 = new Urn(strArray[index]); urn2 != null; urn2 = urn2.Parent)
					{
						list.Add(urn2);
					}
				}
				// Split on '=', the second line gives parts[0], the table name to replace, and
				// parts[1], its replacement.
				string[] parts = strArray[1].Split(new[] { '=' });
				// Scanning from the root end, index stops at the first table URN met, the one
				// nearest the root; it ends at -1 when there is none.
				for (index = list.Count - 1; index >= 0; index--)
				{
					if (((string)list[index]).Contains("/Table[@Name="))
						break;
				}

				// The renamed table urn goes just below the original, so both are tried, and
				// deeper urns get the new name. For example, Column, Table(old), Database, Server
				// with index 1 becomes Column(new), Table(new), Table(old), Database, Server.
				if (index >= 0)
				{
					string updatedUrn = (string)list[index];
					updatedUrn = updatedUrn.Replace(String.Format("/Table[@Name='{0}'", parts[0]), String.Format("/Table[@Name='{0}'", parts[1]));
					list.Insert(index, new Urn(updatedUrn));
					for (int i = 0; i < index; i++)
					{
						updatedUrn = (string)list[i];
						updatedUrn = updatedUrn.Replace(String.Format("/Table[@Name='{0}'", parts[0]), String.Format("/Table[@Name='{0}'", parts[1]));
						list[i] = new Urn(updatedUrn);
					}
				}

				// Pushing deepest first leaves the root URN on top, so FindItem sees the server
				// level first.
				foreach (Urn urn2 in list)
				{
					urnStack.Push(urn2);
				}
			}
			else
			{
				// Special case for DTS
				if (urn1.Type == "DTS" && urn1.GetAttribute("Path") != null)
				{
					// A DTS URN with a Path is pushed first, then a short DTS URN holding only its
					// Name, which is therefore popped first.
					urnStack.Push(urn1);
					urnStack.Push(new Urn(String.Format("DTS[@Name='{0}']", urn1.GetAttribute("Name"))));
				}
				else
				{
					// Otherwise the URN and all its parents are pushed, ending with the root on
					// top.
					while (urn1 != null)
					{
						urnStack.Push(urn1);
						urn1 = urn1.Parent;
					}
				}
			}
			return urnStack;
		}
	}
}
