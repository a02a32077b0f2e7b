/*
 * Holds one state of a StateMachine: its ID, Name and Value, whether it is initial or accepting,
 * and its outgoing transitions in link order, which matters because StateMachine takes the first
 * matching transition. Host is set by StateMachine.AddNewElement and checked by CheckStructure.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ScriptData.Parser
{
    public class StateMachineElement
    {
        public int ID;
        public string Name;
        public object Value;
        private List<StateMachineTransition> Transitions = new List<StateMachineTransition>();
        public StateMachineElement(int id, string name, object value, bool isInitialState = false, bool isAcceptState = false, object userData = null)
        {
            ID = id;
            Name = name;
            Value = value;
            IsInitial = isInitialState;
            IsAccepted = isAcceptState;
            UserData = userData;
        }
        public StateMachine Host { get; set; }
        public bool IsAccepted { get; }
        public bool IsInitial { get; }
        public object UserData { get; set; }
        public void ClearLinks()
        {
            Transitions.Clear();
        }
        public StateMachineTransition[] GetTransitions()
        {
            // Returns a new array, so callers may link or unlink while iterating the result.
            return Transitions.ToArray();
        }
        public void Link(StateMachineTransition transition)
        {
            Transitions.Add(transition);
        }
        public override string ToString()
        {
            // Used by StateMachine.Print and error messages, for example "3-Body".
            return $"{ID}-{Name}";
        }
        public void Unlink(StateMachineTransition transition)
        {
            Transitions.Remove(transition);
        }
    }
}
