using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables
{
	/// <summary>
	/// Variables definition with all his usage
	/// </summary>
	class VariablesUsageDefinition
	{
		/// <summary>
		/// Flow links of one usage: the usages that can run directly before it and directly after
		/// it.
		/// </summary>
		class PreviousNext
		{
			public readonly List<BaseVariableUsage> previousUsage;
			public readonly List<BaseVariableUsage> nextUsage;

			public PreviousNext()
			{
				previousUsage = new List<BaseVariableUsage>();
				nextUsage = new List<BaseVariableUsage>();
			}

			public void AddPrevious(BaseVariableUsage usage)
			{
				previousUsage.Add(usage);
			}
		}

		/// <summary>
		/// Dictionary conatins variable name and his usage
		/// </summary>
		private readonly Dictionary<string, List<BaseVariableUsage>> variables;

		internal VariablesUsageDefinition()
		{
			// Names that differ only in case share one list of usages.
			variables = new Dictionary<string, List<BaseVariableUsage>>(StringComparer.OrdinalIgnoreCase);
		}

		internal void AddUsage(BaseVariableUsage variable)
		{
			// Usages that are not VariableUsage, such as cursors, are stored under the
			// empty-string key.
			string variableName = string.Empty;

			//If variable is not Cursor then variables name is variable.Name
			//if variable is Cursor then variable name is empty string 
			VariableUsage usage = variable as VariableUsage;
			if (usage != null)
				variableName = usage.Name;

			AddVariableUsage(variableName, variable);
		}

		private void AddVariableUsage(string variableName, BaseVariableUsage variable)
		{
			List<BaseVariableUsage> usages;
			if (variables.TryGetValue(variableName, out usages))
				usages.Add(variable);
			else
			{
				usages = new List<BaseVariableUsage>();
				usages.Add(variable);
				variables.Add(variableName, usages);
			}
		}

		/// <summary>
		/// The span runs from the usage location over the name's length in both Position and
		/// Column, so a 5-character name at column 10 ends at column 15. The name fills the {0}
		/// slot of the message.
		/// </summary>
		private static SyntaxError CreateError(string error, string variableName, Location location)
		{
			Location variableLocation = new Location(location);
			variableLocation.Position += variableName.Length;
			variableLocation.Column += variableName.Length;

			return new SyntaxError(string.Format(CultureInfo.InvariantCulture, error, variableName), new Location (location), variableLocation);
		}

		/// <summary>
		/// For each name, the first pass builds a graph of which usage can follow which, in source
		/// order, and the second pass reads that graph to report declare, set and get problems.
		/// </summary>
		internal List<SyntaxError> AnalyzeUsages()
		{
			List<SyntaxError> list = new List<SyntaxError>();

			foreach (KeyValuePair<string, List<BaseVariableUsage>> pair in variables)
			{
				// Rebuilt for every name, so graphs of different names never share state.
				Dictionary<BaseVariableUsage, PreviousNext> dict = new Dictionary<BaseVariableUsage, PreviousNext>();
				List<BaseVariableUsage> oldUsagesAfterEndThen = new List<BaseVariableUsage>();
				Stack<List<BaseVariableUsage>> whileStack = new Stack<List<BaseVariableUsage>>();
				Stack<List<BaseVariableUsage>> ifStack = new Stack<List<BaseVariableUsage>>();
				// Only the first pass assigns this, so the second pass reads the last Declare that
				// pass met.
				BaseVariableUsage currDecl = null;

				// The empty key holds cursor usages; they are analyzed inside each named list
				// instead of on their own.
				if (string.IsNullOrEmpty(pair.Key))
					continue;

				//Cursors and variables can have same name 
				//so we are taking cursors with empty name and 
				//variables with variables name
				IEnumerable<BaseVariableUsage> usages = GetVariableUsages(pair.Key);

				// oldUsagesAfterEndThen holds the usages that can directly precede the next usage
				// met.
				foreach (BaseVariableUsage usage in usages)
				{
					switch (usage.UsageType)
					{
						case VariableUsageType.Declare:
							AddUsageToDict(usage, dict, oldUsagesAfterEndThen);
							currDecl = usage;
							break;

						case VariableUsageType.Set:
							AddUsageToDict(usage, dict, oldUsagesAfterEndThen);
							break;

						case VariableUsageType.Get:
							AddUsageToDict(usage, dict, oldUsagesAfterEndThen);
							break;

						case VariableUsageType.Return:
							//for return to have value in outputDictionary current usage must be Cursor or output variable
							if (currDecl != null && currDecl.IsOutput)
								AddUsageToDict(usage, dict, oldUsagesAfterEndThen);
							break;

						case VariableUsageType.GetSetOrGet:
							AddUsageToDict(usage, dict, oldUsagesAfterEndThen);
							break;

						case VariableUsageType.BeginThen:
						case VariableUsageType.BeginElse:
							// A branch starts from the usages saved by the enclosing BeginIf,
							// copied so the branch can replace its own list. With no open If or
							// While, Peek throws.
							oldUsagesAfterEndThen = new List<BaseVariableUsage>();

							//if we are in while we need to get last while statement usage 
							//if not we need to get last old usages
							foreach (BaseVariableUsage oldUsage in whileStack.Peek())
								oldUsagesAfterEndThen.Add(oldUsage);
							break;

						case VariableUsageType.EndThen:
							// The last usages of the branch are kept so all of them can precede
							// what follows EndIf.
							foreach (BaseVariableUsage old in oldUsagesAfterEndThen)
							{
								if (!ifStack.Peek().Contains(old))
									ifStack.Peek().Add(old);
							}
							break;

						case VariableUsageType.EndElse:
							foreach (BaseVariableUsage old in oldUsagesAfterEndThen)
							{
								if (!ifStack.Peek().Contains(old))
									ifStack.Peek().Add(old);
							}
							// With an else present, no path skips both branches, so the usages
							// saved before the If must not precede what follows EndIf.
							whileStack.Peek().Clear();
							break;

						//we are using stack so we can not have loose the old 
						//from above while loop
						case VariableUsageType.BeginWhile:
							// A copy of the usages entering the loop, since the body may replace
							// oldUsagesAfterEndThen.
							whileStack.Push(new List<BaseVariableUsage>());
							foreach (BaseVariableUsage old in oldUsagesAfterEndThen)
								whileStack.Peek().Add(old);
							break;

						case VariableUsageType.EndWhile:
							//this statement creates cycling in dictionary

							//Lets say we have this case

							//SET A
							//WHILE 
							//GET A
							//SET A	   
							//END WHILE
							//RETURN A

							//SET a(2) : declared - set with next GET A
							//GET A(3) : Usage

							//when going thought while: SET A(4) and old is SET A(2), 
							//adding SET A(4) to SET A(2) nextUsage
							//adding SET A(4) to next GET A (3)
							//Now SET A(4) has next: GET A(3) and SET A(2)
							//GET A(3) has next: Set A(4)

							//Now when setting SET A(4) to old and leaving the while we have SET A(4) old
							//and in dictionary SET A(4) has SET A(2) and GET A(3), so we are checking next set
							//with old set and adding new set to old
							//with SET A(4) and SET A(2)
							//So now SET A(2) has next SET A(4) 

							//note: if old set has no previous we can not go any further

							foreach (BaseVariableUsage old in whileStack.Pop())
							{
								PreviousNext value;

								// Back edge: every usage ending the body gains as next usages
								// whatever followed the loop's entry usages.
								if (dict.TryGetValue(old, out value))
								{
									foreach (BaseVariableUsage nextUsage in value.nextUsage)
									{
										foreach (BaseVariableUsage usg in oldUsagesAfterEndThen)
										{
											PreviousNext pn;

											if (dict.TryGetValue(usg, out pn))
											{
												if (!pn.nextUsage.Contains(nextUsage))
													pn.nextUsage.Add(nextUsage);
											}
										}
									}
								}

								// Entry usages also precede what follows the loop, which covers a
								// body that never runs.
								if (!oldUsagesAfterEndThen.Contains(old))
									oldUsagesAfterEndThen.Add(old);
							}
							break;

						case VariableUsageType.BeginIf:
							// whileStack also serves If blocks, so BeginThen and BeginElse Peek
							// the usages saved here.
							whileStack.Push(oldUsagesAfterEndThen);
							ifStack.Push(new List<BaseVariableUsage>());
							break;

						case VariableUsageType.EndIf:
							// Restores the usages saved at BeginIf, emptied if an else ran, and
							// adds each branch end once.
							oldUsagesAfterEndThen = whileStack.Pop();

							foreach (var oldIf in ifStack.Pop())
							{
								if (!oldUsagesAfterEndThen.Contains(oldIf))
									oldUsagesAfterEndThen.Add(oldIf);
							}
							break;
					}
				}

				// Second pass: only Declare, Set and Get usages are reported on.
				foreach (BaseVariableUsage usage in usages)
				{
					switch (usage.UsageType)
					{
						case VariableUsageType.Declare:
							bool couldBeNotUsed = true;

							PreviousNext oldPNext;

							// A Get directly after a local declaration means the value is read
							// before any assignment.
							if(!usage.IsParameter && dict.TryGetValue(usage, out oldPNext))
								foreach (BaseVariableUsage tempUsage in oldPNext.nextUsage)
								{
									if (tempUsage.UsageType == VariableUsageType.Get)
									{
										couldBeNotUsed = false;
										break;
									}
								}

							if (!couldBeNotUsed)
							{
								string error = Resource.DECLARED_USED_BEFORE_ASSIGNED;
								list.Add(CreateError(error, pair.Key, usage.VariableLocation));
							}
							else
							{
								bool isNotUsed = true;
								//couldBeNotUsed - variable is not assigned at the declaration state
								couldBeNotUsed = true;

								// A local counts as used once a Set or GetSetOrGet follows its
								// declaration; isNotUsed then turns false unless a Get is
								// reachable from the declaration.
								if (!usage.IsParameter)
								{
									PreviousNext newPNext;
									if (dict.TryGetValue(usage, out newPNext))
									{
										foreach (BaseVariableUsage nextUsage in newPNext.nextUsage)
										{
											if (nextUsage.UsageType == VariableUsageType.Set || nextUsage.UsageType == VariableUsageType.GetSetOrGet)
											{
												couldBeNotUsed = false;

												isNotUsed = FindNextGet(usage, dict);

												break;
											}
										}
									}
								}
								else
								{
									// An input parameter counts as used only when a Set follows
									// its declaration and a Get is reachable from the declaration.
									if (!usage.IsOutput)
									{
										PreviousNext newPNext;

										if (dict.TryGetValue(usage, out newPNext))
										{
											foreach (BaseVariableUsage nextUsage in newPNext.nextUsage)
											{
												if (nextUsage.UsageType == VariableUsageType.Set)
												{
													couldBeNotUsed = !FindNextGet(usage, dict);
													break;
												}
											}
										}
									}
									else
									{
										// An output parameter counts as used when the Set after
										// its declaration has any next usage.
										PreviousNext newPNext;
										if (dict.TryGetValue(usage, out newPNext))
										{
											foreach (BaseVariableUsage nextUsage in newPNext.nextUsage)
											{
												PreviousNext prevNext;

												//for return it need to have output value in dictionary 
												if (nextUsage.UsageType == VariableUsageType.Set && dict.TryGetValue(nextUsage, out prevNext))
												{
													couldBeNotUsed = prevNext.nextUsage.Count == 0;
													break;
												}
											}
										}
									}
								}

								// "Assigned but never used" takes precedence over "not used".
								if (!isNotUsed)
								{
									string error = Resource.THIS_ASSIGNED_BUT_NEVER_USED;
									list.Add(CreateError(error, pair.Key, usage.VariableLocation));
								}
								else
									if (couldBeNotUsed)
								{
									string error = usage.IsParameter ? Resource.PARAMETER_NOT_USED : Resource.VARIABLE_NOT_USED;
									list.Add(CreateError(error, pair.Key, usage.VariableLocation));
								}
							}
							break;

						case VariableUsageType.Set:
							//skip analyzing output parameter at Stored Procedure level
							if ((currDecl == null || !currDecl.IsParameter || currDecl.Location.CompareTo(usage.Location) != 0))
							{
								// The value counts as read when a Get or GetSetOrGet directly
								// follows, or, for an output variable, when a Return follows or
								// nothing follows.
								bool set = false;
								PreviousNext value;
								if (dict.TryGetValue(usage, out value))
								{
									foreach (BaseVariableUsage nextUsage in value.nextUsage)
									{
										if (nextUsage.UsageType == VariableUsageType.Get || nextUsage.UsageType == VariableUsageType.GetSetOrGet)
										{
											set = true;
											break;
										}
										else
											if (currDecl != null && currDecl.IsOutput && nextUsage.UsageType == VariableUsageType.Return)
										{
											set = true;
											break;
										}
									}

									//if variable is OUTPUT and there is nothing using variable 
									//takes as it is used
									if (currDecl != null && currDecl.IsOutput && value.nextUsage.Count == 0)
										set = true;
								}

								if (!set)
								{
									string error = currDecl != null && currDecl.IsParameter ? Resource.PARAMETER_VALUE_NEVER_USED : Resource.VARIABLE_VALUE_NEVER_USED;
									list.Add(CreateError(error, pair.Key, usage.VariableLocation));
								}
							}
							break;

						case VariableUsageType.Get:
							// Unassigned reads are reported only after a declaration has been met.
							// The check walks back through previous usages.
							if (currDecl != null)
							{
								//if there is no set 
								if (!FindSet(usage, dict))
								{
									string error = currDecl.IsParameter ? Resource.PARAMETER_IS_NOT_ASSIGNED : Resource.VARIABLE_IS_NOT_ASSIGNED;
									list.Add(CreateError(error, pair.Key, usage.VariableLocation));
								}
							}
							break;
					}
				}
			}

			return list;
		}

		/// <summary>
		/// Walks previous links back from the usage until a Set or GetSetOrGet is found.
		/// </summary>
		private static bool FindSet(BaseVariableUsage usage, Dictionary<BaseVariableUsage, PreviousNext> dict)
		{
			PreviousNext pn;
			return dict.TryGetValue(usage, out pn) && FindSet(pn, dict);
		}

		private static bool FindSet(PreviousNext oldPn, Dictionary<BaseVariableUsage, PreviousNext> dict)
		{
			// Each step follows the first previous usage; a usage with no previous usage ends the
			// search with false.
			foreach (BaseVariableUsage usage in oldPn.previousUsage)
			{
				if (usage.UsageType == VariableUsageType.Set || usage.UsageType == VariableUsageType.GetSetOrGet)
					return true;

				PreviousNext pn;
				return dict.TryGetValue(usage, out pn) && FindSet(pn, dict);
			}

			return false;
		}

		/// <summary>
		/// Walks next links forward from the usage until a Get or GetSetOrGet is found.
		/// </summary>
		private static bool FindNextGet(BaseVariableUsage usage, Dictionary<BaseVariableUsage, PreviousNext> dict)
		{
			PreviousNext pn;
			List<BaseVariableUsage> list = new List<BaseVariableUsage>();
			list.Add(usage);
			return dict.TryGetValue(usage, out pn) && FindNextGet(list, pn, dict);
		}

		private static bool FindNextGet(List<BaseVariableUsage> list, PreviousNext oldPn, Dictionary<BaseVariableUsage, PreviousNext> dict)
		{
			// Each step follows every next usage. list records visited usages, so the cycles
			// added at EndWhile are not walked again.
			foreach (BaseVariableUsage usage in oldPn.nextUsage)
			{
				//Prevent endless loop in case
				//part of code insde WHILE statment 
				if (list.Contains(usage))
					continue;

				if (usage.UsageType == VariableUsageType.Get || usage.UsageType == VariableUsageType.GetSetOrGet)
					return true;

				list.Add(usage);

				PreviousNext pn;
				if (dict.TryGetValue(usage, out pn) && FindNextGet(list, pn, dict))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Links the usage with every current predecessor in both directions, then makes it the
		/// only predecessor. A predecessor not yet in dict gets no next link.
		/// </summary>
		private static void AddUsageToDict (BaseVariableUsage usage, Dictionary<BaseVariableUsage, PreviousNext> dict, List<BaseVariableUsage> oldUsagesAfterEndThen)
		{
			PreviousNext pn;
			if (dict.TryGetValue(usage, out pn))
			{
				if (oldUsagesAfterEndThen.Count != 0)
				{
					foreach (BaseVariableUsage old in oldUsagesAfterEndThen)
					{
						pn.AddPrevious(old);
						PreviousNext opn;
						if (dict.TryGetValue(old, out opn))
							opn.nextUsage.Add(usage);
					}
				}
			}
			else
			{
				pn = new PreviousNext();
				if (oldUsagesAfterEndThen.Count != 0)
				{
					foreach (BaseVariableUsage old in oldUsagesAfterEndThen)
					{
						pn.AddPrevious(old);
						PreviousNext opn;
						if (dict.TryGetValue(old, out opn))
							opn.nextUsage.Add(usage);
					}
				}

				dict.Add(usage, pn);
			}

			oldUsagesAfterEndThen.Clear();
			oldUsagesAfterEndThen.Add(usage);
		}

		/// <summary>
		/// Returns the stored list itself, so cursor usages are appended to it and it is sorted in
		/// place. An unknown name gives an empty list.
		/// </summary>
		private IEnumerable<BaseVariableUsage> GetVariableUsages(string name)
		{
			List<BaseVariableUsage> usages;

			if (variables.TryGetValue(name, out usages))
			{
				List<BaseVariableUsage> cursorsUsages;
				if (variables.TryGetValue(string.Empty, out cursorsUsages))
					usages.AddRange(cursorsUsages);

				usages.Sort(new VariableUsageComparer());

				return usages;
			}

			return new List<BaseVariableUsage>();
		}
	}

	/// <summary>
	/// Orders by statement Location, then by UsageType enum order, then by the variable's own
	/// location, so block markers and usages at one Location keep a fixed order. Null arguments
	/// throw.
	/// </summary>
	class VariableUsageComparer : IComparer<BaseVariableUsage>
	{

		#region IComparer<VariableUsage> Members

		public int Compare(BaseVariableUsage x, BaseVariableUsage y)
		{
			if (x == null)
				throw new ArgumentNullException("x");

			if(y == null)
				throw new ArgumentNullException("y");

			int result = x.Location.CompareTo(y.Location);

			if (result == 0)
			{
				result = x.UsageType.CompareTo(y.UsageType);
				if (result == 0)
					result = x.VariableLocation.CompareTo(y.VariableLocation);
			}

			return result;
		}

		#endregion
	}
}
