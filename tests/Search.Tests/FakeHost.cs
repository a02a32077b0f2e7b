using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Search.Tests
{
    /// <summary>
    /// A host object (DTE and the like) behind one of its interfaces: members given a value or handler answer with it,
    /// others with an empty value (an interface member with its own fake, kept per member), and every call with its
    /// arguments is recorded.
    /// </summary>
    internal sealed class FakeHost : RealProxy, IRemotingTypeInfo
    {
        private readonly Dictionary<string, Func<object[], object>> m_handlers = new Dictionary<string, Func<object[], object>>();
        private readonly Dictionary<string, object> m_members = new Dictionary<string, object>();

        private FakeHost(Type type) : base(type)
        {
            TypeName = type.FullName;
        }

        public readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

        public string TypeName { get; set; }

        public static T Of<T>(Action<FakeHost> setup = null)
        {
            return (T)Make(typeof(T), setup);
        }

        public static object Make(Type type, Action<FakeHost> setup = null)
        {
            var fake = new FakeHost(type);
            setup?.Invoke(fake);
            return fake.GetTransparentProxy();
        }

        public FakeHost On(string member, Func<object[], object> handler)
        {
            m_handlers[member] = handler;
            return this;
        }

        public FakeHost Set(string member, object value)
        {
            return On(member, args => value);
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsInterface;
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            Calls.Add(new KeyValuePair<string, object[]>(method.Name, call.Args));

            object result;
            Func<object[], object> handler;
            if (m_handlers.TryGetValue(method.Name, out handler))
            {
                result = handler(call.Args);
                if (method.ReturnType == typeof(void))
                    result = null;
            }
            else if (method.Name == "GetEnumerator")
                result = new object[0].GetEnumerator();
            else if (method.ReturnType.IsInterface)
            {
                if (!m_members.TryGetValue(method.Name, out result))
                    m_members[method.Name] = result = Make(method.ReturnType);
            }
            else if (method.ReturnType == typeof(string))
                result = string.Empty;
            else if (method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                result = Activator.CreateInstance(method.ReturnType);
            else
                result = null;

            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }
}
