/*
 * Runs a finite state machine with a push-down memory, driven one input at a time by a script
 * parser. The machine owns a list of elements, and each element holds its outgoing transitions.
 * Callers build the structure with AddNewElement and the Link methods, then call Start, which
 * validates it, fixes StartState and AcceptStates, and enters the single initial element. After
 * that, MakeTransition, MakeTransitionByResolver or MakeTransitionByName each pick a transition
 * from Current and go through MoveToNextState, which records history, sets Current (null means
 * error) and raises StateChanged.
 */
using SelsaRen.Common.DataScriptLoader.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.ScriptData.Parser
{
    /// <summary>
    /// Carries the machine's Status as it stands after the change, together with the conditions and
    /// source text that caused it.
    /// </summary>
    public class StateChangedEventArgs
    {
        public StateMachineStatus Status { get; private set; }
        public object[] Conditions { get; private set; }
        public string SourceText { get; private set; }

        public StateChangedEventArgs( StateMachineStatus status,  object[]conditions, string sourceText )
        {
            Status = status;
            Conditions = conditions;
            SourceText = sourceText;
        }
    }

    public class StateMachine
    {
        /// <summary>
        /// Elements in insertion order; AddNewElement keeps references unique, but IDs are only
        /// checked for uniqueness in CheckStructure.
        /// </summary>
        List<StateMachineElement> m_Elements = new List<StateMachineElement>();
        StateMachineElement m_Current;
        /// <summary>
        /// Filled by MoveToNextState only while RecordTransitionHistory is true; newest record on
        /// top.
        /// </summary>
        Stack<StateMachineExecutionRecord> m_History = new Stack<StateMachineExecutionRecord>();
        /// <summary>
        /// Push-down memory: each record names the element a push transition left from, so a later
        /// pop transition can return to it.
        /// </summary>
        Stack<TransitionMemoryRecord> m_PushDownMemory = new Stack <TransitionMemoryRecord>();

        public bool RecordTransitionHistory;
        public object UserData;

        public event EventHandler Started;
        public event StateChangedEventHandler StateChanged;
        public StateMachineElement StartState { get; private set; }
        public StateMachineElement[] AcceptStates { get; private set; }
        public StateMachineElement Current
        {
            get
            {
                return m_Current;
            }
            // Every assignment, including null for the error state, first copies the old value
            // into Previous.
            private set
            {
                Previous = m_Current;
                m_Current = value;
            }
        }
        public StateMachineElement Previous { get; private set; }

        public string Name { get; private set; }

        #region Properties
        /// <summary>
        /// The order of the checks matters. For example, an element that is both initial and
        /// accepting reports Ready, not Accepted, while Current is that element.
        /// </summary>
        public StateMachineStatus Status
        {
            get
            {
                if (m_Elements.Count == 0)
                    return StateMachineStatus.None;

                if (Current == null)
                    return StateMachineStatus.Error;

                if (Current == StartState)
                    return StateMachineStatus.Ready;

                if (Current.IsAccepted)
                    return StateMachineStatus.Accepted;

                return StateMachineStatus.Running;
            }
        }

        public bool IsInAccepted
        {
            get
            {
                if (Current == null)
                    return false;

                // Compares against the AcceptStates array built by CheckStructure at Start,
                // whereas Status reads Current.IsAccepted directly.
                return AcceptStates.Any(a => a == Current);
            }
        }

        public bool IsInError
        {
            get { return Current == null; }
        }

        #endregion

        public StateMachine(string name)
        {
            Name = name;
        }

        #region State machine structure
        public StateMachineElement[] GetElements()
        {
            return m_Elements.ToArray();
        }

        /// <summary>
        /// Uniqueness is by reference. Setting Host here is what lets CheckStructure's host checks
        /// pass later.
        /// </summary>
        public void AddNewElement(StateMachineElement element)
        {
            if (m_Elements.Any( a => a == element))
                throw new Exception("The element already exists in the collection.");

            element.Host = this;
            m_Elements.Add(element);
        }

        /// <summary>
        /// Only the element list changes. The element's Host, and any transitions in other elements
        /// that target it, stay as they are.
        /// </summary>
        public void RemoveElement(StateMachineElement element)
        {
            if (!m_Elements.Any(a => a == element))
                throw new Exception("The element is not in the collection.");

            m_Elements.Remove(element);
        }

        /// <summary>
        /// MakeTransition picks this transition when its Condition Equals the passed condition. A
        /// null condition makes it the null-condition fallback instead.
        /// </summary>
        public StateMachineTransition Link(StateMachineElement sourceElement, StateMachineElement destinationElement, string transitionName, object condition)
        {
            StateMachineTransition transition = new StateMachineTransition
            {
                Name = transitionName,
                Condition = condition,
                Target = destinationElement
            };

            sourceElement.Link(transition);
            return transition;
        }

        /// <summary>
        /// Because Condition is null, MakeTransition can also pick this transition as its
        /// null-condition fallback, in addition to MakeTransitionByResolver picking it through the
        /// resolver.
        /// </summary>
        public StateMachineTransition Link(StateMachineElement sourceElement, StateMachineElement destinationElement, string transitionName, ResolverDelegate resolver)
        {
            StateMachineTransition transition = new StateMachineTransition
            {
                Name = transitionName,
                Condition = null,
                Target = destinationElement,
                Resolver = resolver
            };

            sourceElement.Link(transition);
            return transition;
        }

        /// <summary>
        /// Setting PushOnStackTrigger to the same value as Condition is what makes MakeTransition
        /// treat a matching input as a push rather than a regular move.
        /// </summary>
        public StateMachineTransition LinkPushOnStack(StateMachineElement sourceElement, StateMachineElement destinationElement, string transitionName, object condition)
        {
            StateMachineTransition transition = new StateMachineTransition
            {
                Name = transitionName,
                Condition = condition,
                Target = destinationElement,
                PushOnStackTrigger = condition
            };

            sourceElement.Link(transition);
            return transition;
        }

        /// <summary>
        /// When MakeTransition matches this, it pops memory and accepts only the pop transition
        /// whose Target is the element recorded by the matching push.
        /// </summary>
        public StateMachineTransition LinkPopFromStack(StateMachineElement sourceElement, StateMachineElement destinationElement, string transitionName, object condition)
        {
            StateMachineTransition transition = new StateMachineTransition
            {
                Name = transitionName,
                Condition = condition,
                Target = destinationElement,
                PopFromStackTrigger = condition
            };

            sourceElement.Link(transition);
            return transition;
        }

        /// <summary>
        /// Removes every transition that matches both target and name; if none match, nothing
        /// happens.
        /// </summary>
        public void Unlink(StateMachineElement sourceElement, StateMachineElement destinationElement, string transitionName)
        {
            List<StateMachineTransition> list = sourceElement.GetTransitions().Where(t => t.Target == destinationElement && t.Name == transitionName).ToList();
            foreach (StateMachineTransition t in list)
                sourceElement.Unlink(t);
        }
        #endregion

        #region State machine operations
        /// <summary>
        /// CheckStructure throws before any state changes, so a bad structure leaves Current
        /// untouched. Setting Current directly bypasses MoveToNextState, so Start writes no history
        /// record and raises no StateChanged, only Started.
        /// </summary>
        public void Start()
        {
            CheckStructure();
            ClearMemory();
            Current = m_Elements.Where(w => w.IsInitial).FirstOrDefault();

            if (Started != null)
                Started(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clears memory but keeps history. It relies on StartState having been set by an earlier
        /// Start.
        /// </summary>
        public void Reset()
        {
            ClearMemory();
            JumpToStartState();
        }

        public void JumpToStartState()
        {
            // Unlike Start, this goes through MoveToNextState, so StateChanged fires with a null
            // source text before Started. If Start was never called, StartState is null and the
            // machine lands in the error state.
            MoveToNextState( StartState, null );

            if (Started != null)
                Started(this, EventArgs.Empty);
        }

        public void Clear()
        {
            m_Elements.Clear();
            StartState = null;
            AcceptStates = new StateMachineElement[0];
            // Going through the Current setter, this also moves the old current element into
            // Previous.
            Current = null;
            ClearHistory();
            ClearMemory();
        }

        public void ClearHistory()
        {
            m_History.Clear();
        }

        public bool MakeTransition(string sourceText, object transitionCondition)
        {
            // 0. check the status of the state machine
            if (Status == StateMachineStatus.None)
            {
                // With no elements, Current is already null, so this only records history and
                // raises StateChanged with status None before throwing.
                MoveToNextState(null, sourceText);
                throw new Exception("The State Machine structure is empty.");
            }

            // Once a failed transition has put the machine in the error state, every call throws
            // here until Start, Reset or JumpToStartState restores a current element.
            if (Status == StateMachineStatus.Error)
                throw new Exception("The State Machine is in the ERROR state.");

            // 1. Find next state by the condition - cannot be a transition with resolver as resolver is only to be checked when transition grules are not found
            StateMachineTransition found = null;
            if (transitionCondition != null )
            {
                // 1.a First find regular transition (by condition)
                List<StateMachineTransition> regularTransitions = Current.GetTransitions()
                   .Where(w => w.Condition != null && w.Condition.Equals(transitionCondition))
                   .ToList();

                // 1.b Find push and pop transitions
                List<StateMachineTransition> pushTransitions = regularTransitions.Where(a => a.PushOnStackTrigger != null && a.PushOnStackTrigger.Equals(transitionCondition)).ToList();
                // Push and pop transitions are subsets of the condition matches, because their
                // triggers equal their conditions when built by LinkPushOnStack and
                // LinkPopFromStack.
                List<StateMachineTransition> popTransitions = regularTransitions.Where(a => a.PopFromStackTrigger != null && a.PopFromStackTrigger.Equals(transitionCondition)).ToList();

                // 1.b Exclude push pop
                regularTransitions = regularTransitions.Where(t => !pushTransitions.Any(a => a == t) && !popTransitions.Any(a => a == t)).ToList();

                // 1.b Handle all push and pop operations first
                if (pushTransitions.Any())
                {
                    // Push wins over pop for the same input; among several pushes, the first
                    // linked one is taken.
                    found = pushTransitions.FirstOrDefault();
                    PushOnMemory(Current, found.PushOnStackTrigger);
                }
                else if (popTransitions.Any())
                {
                    // With empty memory, found stays null and control falls through to the
                    // null-condition fallback below.
                    if (!IsMemoryEmpty())
                    {
                        TransitionMemoryRecord record = PopFromMemory();
                        if (record == null)
                            throw new Exception("Invalid state machine strcuture. State Mechine Memory record is null.");
                        // Example: A links push on "x" to B, and B links pop on "y" back to A. At
                        // A, input "x" pushes record (A, "x") and moves to B. At B, input "y" pops
                        // that record and picks the pop transition whose Target is A. If no pop
                        // transition targets the recorded source, the record is still consumed and
                        // the fallback applies.
                        found = popTransitions.Where(p => p.Target == record.Source).FirstOrDefault();
                    }
                }
                else
                {
                    found = regularTransitions.FirstOrDefault();
                }
            }
            else
            {
                // 1.b Check NO-TRANSITION tag - anything with null condition.
                found = Current.GetTransitions().Where(w => w.Condition == null).FirstOrDefault();
            }

            // 2. Fallback to null transition.
            if (found == null)
            {
                // For a null input, this repeats the query above and gives the same result. For a
                // non-null input with no match, it lets an unconditional transition absorb the
                // input.
                found = Current.GetTransitions().Where(w => w.Condition == null).FirstOrDefault();

                // 3. Error state
                if (found == null)
                {
                    // No usable transition: the machine enters the error state and reports false
                    // instead of throwing.
                    MoveToNextState(null, sourceText);
                    return false;
                }
            }

            // 4. Make transition to the correct state.
            if (found.Target == null)
            {
                MoveToNextState(null, sourceText);
                throw new Exception("The target state is missing. Bad structure.");
            }

            // The condition is forwarded to StateChanged subscribers through the event args.
            MoveToNextState(found.Target, sourceText, transitionCondition);
            return true;
        }

        public bool MakeTransitionByResolver(string sourceText, params object[] resolverConditions)
        {
            // 0. check the status of the state machine
            if (Status == StateMachineStatus.None)
            {
                MoveToNextState(null, sourceText);
                throw new Exception("The State Machine structure is empty.");
            }

            if (Status == StateMachineStatus.Error)
                throw new Exception("The State Machine is in the ERROR state.");

            // 1. Find next state by the condition - cannot be a transition with resolver as resolver is only to be checked when transition grules are not found
            List<StateMachineTransition> list = Current.GetTransitions()
                .Where(w => w.Resolver != null)
                .ToList();

            // Only transitions with a resolver are tried, in link order; the first whose resolver
            // returns true wins.
            foreach (StateMachineTransition t in list)
            {
                if (t != null && t.MakeDecision(this, Current, resolverConditions))
                {
                    // 2. Check the transition target - target cannot be null, this is hard error - falls into error mode.
                    if (t.Target == null)
                    {
                        MoveToNextState(null, sourceText);
                        throw new Exception("The target state is missing. Bad structure.");
                    }

                    // All resolver conditions are passed on to StateChanged, not only the ones the
                    // winning resolver used.
                    MoveToNextState(t.Target, sourceText, resolverConditions);
                    return true;
                }
            }

            // 3. Back into error state as there were no resolvers or they has failed.
            MoveToNextState(null, sourceText);

            return false;
        }

        /// <summary>
        /// Matches on the target element's Name (case-sensitive, culture-invariant), not on the
        /// transition's Name. Push-down memory is neither read nor changed here.
        /// </summary>
        public bool MakeTransitionByName(string sourceText, string name)
        {
            // 0. check the status of the state machine
            if (Status == StateMachineStatus.None)
            {
                MoveToNextState(null, sourceText);
                throw new Exception("The State Machine structure is empty.");
            }

            if (Status == StateMachineStatus.Error)
                throw new Exception("The State Machine is in the ERROR state.");

            // 1. Find next state by the condition - cannot be a transition with resolver as resolver is only to be checked when transition grules are not found
            StateMachineTransition t = Current.GetTransitions()
               .Where(w => w.Target.Name.Equals(name, StringComparison.InvariantCulture))
               .FirstOrDefault();

            if (t == null)
            {
                MoveToNextState(null, sourceText);
                return false;
            }

            // 2. Check the transition target - target cannot be null, this is hard error - falls into error mode.
            if (t.Target == null)
            {
                MoveToNextState(null, sourceText);
                throw new Exception("The target state is missing. Bad structure.");
            }

            // 3. Make successful transition
            MoveToNextState(t.Target, sourceText);
            return true;
        }

        /// <summary>
        /// Lets a caller raise StateChanged with the current Status without moving to another
        /// state.
        /// </summary>
        public void NotifyTagProcessed(string sourceText, params object[] conditions)
        {
            if (StateChanged != null)
                StateChanged(this, new StateChangedEventArgs(Status, conditions, sourceText));
        }

        public void ClearMemory()
        {
            m_PushDownMemory.Clear();
        }

        public List<TransitionMemoryRecord> GetMemory()
        {
            // The copy lists records top of stack first, so index 0 is the most recent push.
            return m_PushDownMemory.ToList();
        }

        public void PushOnMemory(StateMachineElement origin, object trigger)
        {
            m_PushDownMemory.Push(new TransitionMemoryRecord
            {
                Source = origin,
                Trigger = trigger
            });
        }

        public TransitionMemoryRecord PopFromMemory()
        {
            // Stack.Pop throws InvalidOperationException on an empty stack, which is why
            // MakeTransition checks IsMemoryEmpty first.
            return m_PushDownMemory.Pop();
        }

        public bool IsMemoryEmpty()
        {
            return !m_PushDownMemory.Any();
        }

        #endregion

        /// <summary>
        /// Writes one line per element, listing targets via their ToString. For example, element
        /// "A" with one transition to element 2 "B" prints (A)=&gt;('2-B'). The builder is cleared
        /// after each line so targets don't carry over.
        /// </summary>
        public void Print()
        {
            StringBuilder states = new StringBuilder();
            foreach (StateMachineElement c in m_Elements)
            {
                foreach (StateMachineTransition t in c.GetTransitions())
                    states.AppendFormat("'{0}',", t.Target);

                Console.WriteLine(String.Format( "({0})=>({1})", c.Name, states.ToString().TrimEnd(new char[] { ',' })));
                states.Clear();
            }
        }

        /// <summary>
        /// Runs on every Start and is also where StartState and AcceptStates get their values. It
        /// throws on the first failed rule.
        /// </summary>
        void CheckStructure()
        {
            // 1. Check IDs' unique. That is crucial. Each state must have a unique ID.
            int dup = m_Elements.Select(c => new { ID = c.ID })
                    .GroupBy(g => g)
                    .Select(g => new { g.Key.ID, Count = g.Count() })
                    .OrderBy(r => r.ID)
                    .Where(a => a.Count > 1).Count();
            // Counts groups, not extra elements. For example, IDs 1, 2, 2, 3, 3, 3 give two
            // groups, so dup is 2. The OrderBy does not affect the count.
            if (dup  > 0)
                throw new Exception( string.Format("There are detected {0} group of duplicate IDs in the elements of the in the state machine \"{1}\". IDs must be unique.", dup, Name) );

            // 2. Check Single initial. State machine must have only 1 initial state. That is a must, since 
            // state machines does not have entry point - initial states are used instead
            List <StateMachineElement> initials = m_Elements.Where(a => a.IsInitial).ToList();
            int countInitials = initials.Count;
            if (countInitials == 0)
                throw new Exception("The State machine has no Initial states. There must be only 1 initial state.");
            if (countInitials > 1)
                throw new Exception("The State machine has more than one Initial state. It is allowed only 1 initial state.");

            // Exactly one initial element remains at this point, so FirstOrDefault cannot return
            // null.
            StartState = initials.FirstOrDefault();

             // 3. Find accepted
            AcceptStates = m_Elements.Where(a => a.IsAccepted).ToArray();
            if (!AcceptStates.Any())
                throw new Exception("The State machine has no Accept states.");

            // 5. Check transitions. Each transition must be unique (same name AND condition)
            foreach (StateMachineElement element in m_Elements)
            {
                // Anonymous types compare by value, so two transitions clash when both Name and
                // Condition are equal (Condition via Equals). Two resolver links with the same
                // name both have a null Condition and therefore clash.
                var list = element.GetTransitions().Select(c => new { Name = c.Name, Condition = c.Condition })
                    .GroupBy(g => g)
                    .Select(g => new { g.Key.Name, g.Key.Condition, Count = g.Count() })
                    .OrderBy(r => r.Name)
                    .ToList();
                // The OrderBy has no effect on this check.
                if (list.Any( a => a.Count > 1))
                    throw new Exception(string.Format("The state machine element \"{0}\" in state machine \"{1}\" has duplicate transitions.", element.ToString(), Name) );
            }

            // 6. Check null-hosting. All elements must be children of the state machine
            if (m_Elements.Any( a => a.Host == null))
                throw new Exception(string.Format("Some state machine elements in the state machine \"{0}\" have the Host not assigned.", Name));
            // AddNewElement sets Host, so this fails only if Host was reassigned afterwards
            // through its public setter.
            if (!m_Elements.All(a => a.Host == this))
                throw new Exception(string.Format("Some state machine elements are not part of this state machine \"{0}\".", Name));
        }

        /// <summary>
        /// Every state change except the one in Start passes through here, so history and
        /// StateChanged stay in step with Current.
        /// </summary>
        void MoveToNextState(StateMachineElement target, string sourceText, params object [] conditions)
        {
            if (RecordTransitionHistory)
            {
                // Each record keeps the element being left. The description uses IDs with ERROR
                // for null, for example moving from ID 3 to null gives "3 => ERROR".
                m_History.Push(new StateMachineExecutionRecord
                {
                    TimeStamp = DateTime.Now,
                    Previous = Current,
                    Description = string.Format("{0} => {1}", Current == null ? "ERROR" : Current.ID.ToString(), target == null? "ERROR": target.ID.ToString())
                });
            }

            Current = target;

            // Status is read after Current changes, so subscribers see the new state's status.
            if ( StateChanged != null)
                StateChanged(this, new StateChangedEventArgs( Status, conditions, sourceText));
        }
    }

    /// <summary>
    /// IsInitial and IsAccepted are fixed at construction. The transition list's order decides
    /// which match wins in every MakeTransition variant.
    /// </summary>
    public class StateMachineElement
    {
        public int ID;
        public string Name;
        public object Value;
        public bool IsInitial { get; private set; }
        public bool IsAccepted { get; private set; }
        public object UserData { get; set; }
        public StateMachine Host { get; set; }
        /// <summary>
        /// Kept private so transitions change only through Link, Unlink and ClearLinks;
        /// GetTransitions hands out a copy.
        /// </summary>
        List<StateMachineTransition> Transitions = new List<StateMachineTransition>();

        public StateMachineElement(int id, string name, object value, bool isInitialState, bool isAcceptState, object userData = null)
        {
            ID = id;
            Name = name;
            Value = value;
            IsInitial = isInitialState;
            IsAccepted = isAcceptState;
            UserData = userData;
        }

        public StateMachineTransition[] GetTransitions()
        {
            return Transitions.ToArray();
        }

        /// <summary>
        /// Duplicates are not rejected here; CheckStructure rejects a duplicate Name and Condition
        /// pair at Start.
        /// </summary>
        public void Link(StateMachineTransition transition)
        {
            Transitions.Add(transition);
        }

        public void Unlink(StateMachineTransition transition)
        {
            Transitions.Remove(transition);
        }
        public void ClearLinks()
        {
            Transitions.Clear();
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", ID, Name);
        }
    }

    public class StateMachineTransition
    {
        public string Name;
        public object Condition;
        public ResolverDelegate Resolver;
        public StateMachineElement Target;
        public object PushOnStackTrigger;
        public object PopFromStackTrigger;

        /// <summary>
        /// Throws when no resolver is set. Otherwise the resolver receives the machine, the current
        /// element and the caller's conditions, and its result decides the transition.
        /// </summary>
        public bool MakeDecision(StateMachine source, StateMachineElement element, params object [] conditions)
        {
            if (Resolver == null)
                throw new Exception("Resolver delegate is not set !");

            return Resolver(source, element, conditions);
        }

        public override string ToString()
        {
            // Shows the Condition if there is one, else the resolver's method name, else nothing.
            // For example, Name "next", Condition "x" and target 2 "B" give [next](x)=>2-B.
            string condition = "";
            if( Condition != null)
                condition = Condition.ToString();
            else if( Resolver != null && Resolver.Method != null )
                condition = Resolver.Method.Name;

            return string.Format("[{0}]({1})=>{2}", Name, condition, Target.ToString());
        }
    }
}
