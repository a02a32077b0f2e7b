/*
 * Describes one directed edge to Target. MakeTransition matches it when Condition Equals the
 * input, the push and pop triggers mark stack edges, and a Resolver lets MakeTransitionByResolver
 * decide through MakeDecision.
 */
using System;

namespace SelsaRen.Common.ScriptData.Parser
{
    public class StateMachineTransition
    {
        public object Condition;
        public string Name;
        public object PopFromStackTrigger;
        public object PushOnStackTrigger;
        public ResolverDelegate Resolver;
        public StateMachineElement Target;
        public bool MakeDecision(StateMachine source, StateMachineElement element, params object[] conditions)
        {
            if (Resolver == null)
                throw new Exception("Resolver delegate is not set !");
            return Resolver(source, element, conditions);
        }
        public override string ToString()
        {
            // Shows Condition when set, otherwise the resolver's method name, otherwise nothing;
            // for example "[next](x)=>2-Body".
            string C = "";
            if (Condition != null)
            {
                C = Condition.ToString();
            }
            else if (Resolver != null && Resolver.Method != null)
            {
                C = Resolver.Method.Name;
            }
            return $"[{Name}]({C})=>{Target}";
        }
    }
}
