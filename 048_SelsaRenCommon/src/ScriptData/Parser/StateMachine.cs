/*
 * Runs a pushdown state machine over StateMachineElement nodes joined by StateMachineTransition
 * edges. Callers add and link elements, then call Start, which validates the graph and enters the
 * single initial element. Each MakeTransition, MakeTransitionByName or MakeTransitionByResolver
 * call then picks one outgoing edge of Current and moves through MoveToNextState, which updates
 * Current and Previous, may record history and raises StateChanged. Push and pop edges share a
 * stack of TransitionMemoryRecord, so a pop returns to the element that made the push. When no
 * edge fits, Current becomes null (the Error status), and later transition calls throw until Start
 * or Reset.
 */
using SelsaRen.Common.DataScriptLoader.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.ScriptData.Parser
{
    /// <summary>
    /// Event payload for StateChanged; Status is read when the event is raised, so it describes the
    /// state after the move.
    /// </summary>
    public class StateChangedEventArgs
    {
        public StateChangedEventArgs(StateMachineStatus status, object[] conditions, string sourceText)
        {
            Status = status;
            Conditions = conditions;
            SourceText = sourceText;
        }
        public object[] Conditions { get; }
        public string SourceText { get; }
        public StateMachineStatus Status { get; }
    }
    public class StateMachine
    {
        private List<StateMachineElement> m_Elements = new List<StateMachineElement>();
        /// <summary>
        /// Only MoveToNextState pushes here, and only while RecordTransitionHistory is true;
        /// ClearHistory and Clear empty it.
        /// </summary>
        private Stack<StateMachineExecutionRecord> m_History = new Stack<StateMachineExecutionRecord>(); // STACK
        /// <summary>
        /// Pushdown memory: push edges add a record of the element they leave, and pop edges take
        /// the newest record back off; Start, Reset and Clear empty it.
        /// </summary>
        private Stack<TransitionMemoryRecord> m_PushDownMemory = new Stack<TransitionMemoryRecord>(); // STACK
        private StateMachineElement m_Current;
        public StateMachine(string name)
        {
            Name = name;
        }
        public StateMachineElement[] AcceptStates { get; private set; }
        public StateMachineElement Current
        {
            get
            {
                return m_Current;
            }
            // Every assignment, including one to null, shifts the old value into Previous.
            private set
            {
                Previous = m_Current;
                m_Current = value;
            }
        }
        public bool IsInAccepted
        {
            get
            {
                if (Current == null)
                    return false;
                // Compares by reference against the accept states collected by CheckStructure.
                return AcceptStates.Any(a => a == Current);
            }
        }
        public bool IsInError
        {
            get
            {
                return Current == null;
            }
        }
        public string Name { get; }
        public StateMachineElement Previous { get; private set; }
        /// <summary>
        /// When true, each move made through MoveToNextState is pushed onto m_History; Start
        /// assigns Current directly and adds no record.
        /// </summary>
        public bool RecordTransitionHistory;
        public StateMachineElement StartState { get; private set; }
        /// <summary>
        /// The order of checks matters: with elements but no Current the result is Error, and the
        /// start element reports Ready even if it is also an accept state.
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
                if (!Current.IsAccepted)
                {
                    return StateMachineStatus.Running;
                }
                return StateMachineStatus.Accepted;
            }
        }
        public object UserData;
        public event EventHandler Started;
        public event StateChangedEventHandler StateChanged;
        /// <summary>
        /// Duplicates are detected by reference, so two distinct objects with the same ID both get
        /// in here and are only rejected later by CheckStructure; Host is set so the ownership test
        /// in CheckStructure passes.
        /// </summary>
        public void AddNewElement(StateMachineElement element)
        {
            if (m_Elements.Any(a => a == element))
                throw new Exception("The element already exists in the collection.");
            element.Host = this;
            m_Elements.Add(element);
        }
        /// <summary>
        /// With no elements left, Status becomes None; AcceptStates is set to an empty array rather
        /// than null.
        /// </summary>
        public void Clear()
        {
            m_Elements.Clear();
            StartState = null;
            AcceptStates = new StateMachineElement[0];
            Current = null;
            ClearHistory();
            ClearMemory();
        }
        public void ClearHistory()
        {
            m_History.Clear();
        }
        public void ClearMemory()
        {
            m_PushDownMemory.Clear();
        }
        public StateMachineElement[] GetElements()
        {
            return m_Elements.ToArray();
        }
        public List<TransitionMemoryRecord> GetMemory()
        {
            return m_PushDownMemory.ToList();
        }
        public bool IsMemoryEmpty()
        {
            return !m_PushDownMemory.Any();
        }
        /// <summary>
        /// Goes through MoveToNextState, so unlike Start this raises StateChanged and may add a
        /// history record; StartState is only set by CheckStructure, so before the first Start this
        /// moves to null, the Error state.
        /// </summary>
        public void JumpToStartState()
        {
            MoveToNextState(StartState, null);
            if (Started != null)
                Started(this, EventArgs.Empty);
        }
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
        /// Resolver edges get a null Condition, so MakeTransition also treats them as unconditional
        /// edges.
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
        /// The same value is stored as Condition and as PopFromStackTrigger, so MakeTransition both
        /// finds the edge by condition and recognizes it as a pop.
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
        /// The same value is stored as Condition and as PushOnStackTrigger, and is later saved as
        /// the Trigger of the memory record.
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
        public bool MakeTransition(string sourceText, object transitionCondition)
        {
            // Raises StateChanged for the failure before throwing; Status stays None because there
            // are still no elements.
            if (Status == StateMachineStatus.None)
            {
                MoveToNextState(null, sourceText);
                throw new Exception("The State Machine structure is empty.");
            }
            // Error persists: once Current is null, every transition call throws until Start, or
            // Reset after a Start, sets a state again.
            if (Status == StateMachineStatus.Error)
            {
                throw new Exception("The State Machine is in the ERROR state.");
            }
            StateMachineTransition transition = null;
            if (transitionCondition != null)
            {
                // Among edges whose Condition equals the input, push edges win over pop edges, and
                // both win over plain edges; within each group the first linked edge is taken.
                List<StateMachineTransition> matching = Current.GetTransitions().Where(w => w.Condition != null && w.Condition.Equals(transitionCondition)).ToList();
                List<StateMachineTransition> pushTransitions = matching.Where(a => a.PushOnStackTrigger != null && a.PushOnStackTrigger.Equals(transitionCondition)).ToList();
                List<StateMachineTransition> popTransitions = matching.Where(a => a.PopFromStackTrigger != null && a.PopFromStackTrigger.Equals(transitionCondition)).ToList();
                matching = matching.Where(t => !pushTransitions.Any(a => a == t)).Where(t => !popTransitions.Any(a => a == t)).ToList();
                if (pushTransitions.Any())
                {
                    transition = pushTransitions.FirstOrDefault();
                    // Example: A links "(" as a push to B, and B links ")" as a pop to A; in A the
                    // input "(" stores {Source=A, Trigger="("} and moves to B, then in B the input
                    // ")" pops that record and picks the pop edge whose Target is A.
                    PushOnMemory(Current, transition.PushOnStackTrigger);
                }
                else if (popTransitions.Any())
                {
                    // With empty memory no pop edge is taken and control reaches the unconditional
                    // fallback below; a popped record is consumed even when no pop edge targets
                    // its Source.
                    if (!IsMemoryEmpty())
                    {
                        TransitionMemoryRecord record = PopFromMemory();
                        if (record == null)
                            throw new Exception("Invalid state machine strcuture. State Mechine Memory record is null.");
                        transition = popTransitions.Where(p => p.Target == record.Source).FirstOrDefault();
                    }
                }
                else
                {
                    transition = matching.FirstOrDefault();
                }
            }
            else
            {
                // A null input follows only an edge without a Condition.
                transition = Current.GetTransitions().Where(w => w.Condition == null).FirstOrDefault();
            }
            if (transition == null)
            {
                // Fallback: an input with no usable matching edge follows the first unconditional
                // edge, and resolver edges count here too because their Condition is null.
                transition = Current.GetTransitions().Where(w => w.Condition == null).FirstOrDefault();
                if (transition == null)
                {
                    // No edge at all: the machine enters Error and returns false instead of
                    // throwing.
                    MoveToNextState(null, sourceText);
                    return false;
                }
            }
            if (transition.Target == null)
            {
                MoveToNextState(null, sourceText);
                throw new Exception("The target state is missing. Bad structure.");
            }
            // The input becomes the single element of the event's Conditions.
            MoveToNextState(transition.Target, sourceText, transitionCondition);
            return true;
        }
        public bool MakeTransitionByName(string sourceText, string name)
        {
            if (Status == StateMachineStatus.None)
            {
                MoveToNextState(null, sourceText);
                throw new Exception("The State Machine structure is empty.");
            }
            if (Status == StateMachineStatus.Error)
            {
                throw new Exception("The State Machine is in the ERROR state.");
            }
            // Matches the target element's Name, not the transition's own Name, using the
            // invariant culture; if several edges lead to that target, the first linked one wins.
            StateMachineTransition transition = Current.GetTransitions().Where(t => t.Target.Name.Equals(name, StringComparison.InvariantCulture)).FirstOrDefault();
            if (transition == null)
            {
                MoveToNextState(null, sourceText);
                return false;
            }
            if (transition.Target == null)
            {
                MoveToNextState(null, sourceText);
                throw new Exception("The target state is missing. Bad structure.");
            }
            MoveToNextState(transition.Target, sourceText);
            return true;
        }
        public bool MakeTransitionByResolver(string sourceText, params object[] resolverConditions)
        {
            if (Status == StateMachineStatus.None)
            {
                MoveToNextState(null, sourceText);
                throw new Exception("The State Machine structure is empty.");
            }
            if (Status == StateMachineStatus.Error)
            {
                throw new Exception("The State Machine is in the ERROR state.");
            }
            // Resolvers are asked in link order; the first that returns true decides, and later
            // ones are not called.
            foreach (var transition in Current.GetTransitions().Where(w => w.Resolver != null).ToList())
            {
                if (transition != null && transition.MakeDecision(this, Current, resolverConditions))
                {
                    if (transition.Target == null)
                    {
                        MoveToNextState(null, sourceText);
                        throw new Exception("The target state is missing. Bad structure.");
                    }
                    MoveToNextState(transition.Target, sourceText, resolverConditions);
                    return true;
                }
            }
            // No resolver accepted, so the machine enters Error and returns false.
            MoveToNextState(null, sourceText);
            return false;
        }
        /// <summary>
        /// Raises StateChanged with the current Status without moving, so listeners can be told
        /// about input handled inside a state.
        /// </summary>
        public void NotifyTagProcessed(string sourceText, params object[] conditions)
        {
            if (StateChanged != null)
            {
                StateChanged(this, new StateChangedEventArgs(Status, conditions, sourceText));
            }
        }
        /// <summary>
        /// Stack.Pop throws InvalidOperationException on an empty stack; MakeTransition checks
        /// IsMemoryEmpty before calling this.
        /// </summary>
        public TransitionMemoryRecord PopFromMemory()
        {
            return m_PushDownMemory.Pop();
        }
        /// <summary>
        /// Writes one line per element, such as "(Start)=&gt;('2-Body','3-End')", using each
        /// target's ToString; the builder is cleared after each element so lines do not accumulate.
        /// </summary>
        public void Print()
        {
            StringBuilder builder = new StringBuilder();
            foreach (var element in m_Elements)
            {
                foreach (var transition in element.GetTransitions())
                {
                    builder.AppendFormat("'{0}',", transition.Target);
                }
                Console.WriteLine("({0})=>({1})", element.Name, builder.ToString().TrimEnd(','));
                builder.Clear();
            }
        }
        public void PushOnMemory(StateMachineElement origin, object trigger)
        {
            m_PushDownMemory.Push(new TransitionMemoryRecord
            {
                Source = origin,
                Trigger = trigger
            });
        }
        public void RemoveElement(StateMachineElement element)
        {
            if (m_Elements.Any(a => a == element))
                m_Elements.Remove(element);
            else
                throw new Exception("The element is not in the collection.");
        }
        /// <summary>
        /// History is kept; this needs an earlier Start, since only CheckStructure sets StartState.
        /// </summary>
        public void Reset()
        {
            ClearMemory();
            JumpToStartState();
        }
        /// <summary>
        /// Must run before any transition call, because it validates the graph and sets StartState
        /// and AcceptStates; Current is assigned directly, so only Started is raised, with no
        /// StateChanged and no history record.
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
        /// Removes every edge from source to destination with this exact name; several can match
        /// when they differ only by condition.
        /// </summary>
        public void Unlink(StateMachineElement sourceElement, StateMachineElement destinationElement, string transitionName)
        {
            foreach (var transition in sourceElement.GetTransitions().Where(t => t.Target == destinationElement && t.Name == transitionName).ToList())
            {
                sourceElement.Unlink(transition);
            }
        }
        /// <summary>
        /// Throws on the first broken rule; if a later rule fails, StartState and AcceptStates keep
        /// the values already assigned.
        /// </summary>
        private void CheckStructure()
        {
            //Test the element IDs
            int duplicateCount = m_Elements.GroupBy(c => new { ID = c.ID }).Select(g => new { ID = g.Key.ID, Count = g.Count() }).OrderBy(r => r.ID).Where(a => a.Count > 1).Count();
            // Counts ID groups with more than one member; for example IDs 1,1,2,2,2 give 2 groups.
            if (duplicateCount > 0)
                throw new Exception(string.Format("There are detected {0} group of duplicate IDs in the elements of the in the state machine \"{1}\". IDs must be unique.", duplicateCount, Name));
            //Test if there is only one initial element
            var initials = m_Elements.Where(a => a.IsInitial).ToList();
            int count = initials.Count();
            if (count == 0)
                throw new Exception("The State machine has no Initial states. There must be only 1 initial state.");
            else if (count > 1)
                throw new Exception("The State machine has more than one Initial state. It is allowed only 1 initial state.");
            else
            {
                StartState = initials.FirstOrDefault();
                AcceptStates = m_Elements.Where(a => a.IsAccepted).ToArray();
                if (!AcceptStates.Any())
                {
                    throw new Exception("The State machine has no Accept states.");
                }
            }
            //Test the structure
            foreach (StateMachineElement ce in m_Elements)
            {
                // Two edges of one element clash when both Name and Condition are equal (Condition
                // by Equals); two resolver edges with the same name clash because both Conditions
                // are null.
                var D = ce.GetTransitions().GroupBy(c => new { C = c.Name, T = c.Condition })
                                             .Select(g => new { Name = g.Key.C, Condition = g.Key.T, Count = g.Count() })
                                             .OrderBy(r => r.Name);
                if (D.Any(a => a.Count > 1))
                    throw new Exception(string.Format("The state machine element \"{0}\" in state machine \"{1}\" has duplicate transitions.", ce, Name));
            }
            //Test if Host is assigned to all elements
            if (m_Elements.Any(a => a.Host == null))
                throw new Exception(string.Format("Some state machine elements in the state machine \"{0}\" have the Host not assigned.", Name));
            // Host must be this machine by reference, as set by this instance's AddNewElement.
            if (!m_Elements.All(a => a.Host == this))
                throw new Exception(string.Format("Some state machine elements are not part of this state machine \"{0}\".", Name));
        }
        private void MoveToNextState(StateMachineElement target, string sourceText, params object[] conditions)
        {
            if (RecordTransitionHistory)
            {
                // The record is built before Current changes, so it captures the old state; a null
                // state on either side is written as "ERROR".
                m_History.Push(new StateMachineExecutionRecord
                {
                    TimeStamp = DateTime.Now,
                    Previous = Current,
                    Description = string.Format("{0} => {1}", Current == null ? "ERROR" : Current.ID.ToString(), target == null ? "ERROR" : target.ID.ToString()),
                });
            }
            // Assigned through the Current setter, so Previous receives the old Current.
            Current = target;
            if (StateChanged != null)
            {
                // Status is computed after the move, so a failed move reports Error.
                StateChanged(this, new StateChangedEventArgs(Status, conditions, sourceText));
            }
        }
    }
}
