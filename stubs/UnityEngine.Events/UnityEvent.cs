// Stand-in for Unity's UnityEvent and UnityAction: an event with persistent listeners (a target and a method name,
// as a view wires them in the inspector; the asset loader adds them) and runtime listeners (AddListener).
// Invoke calls the persistent listeners, then the runtime ones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Calls methodName on target: with the stored argument if there is one (and a method takes it), else
        /// with the event's own arguments if the method takes them, else with none. A destroyed target is skipped.</summary>
        public void Invoke(object[] eventArgs)
        {
            if (target == null || string.IsNullOrEmpty(methodName)) return;
            var methods = new List<MethodInfo>();
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                methods.AddRange(t.GetMethods(Flags).Where(m => m.Name == methodName && !m.IsGenericMethodDefinition));
            MethodInfo method = null;
            object[] args = null;
            if (argument != null)
            {
                method = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && Fits(argument, m.GetParameters()[0].ParameterType));
                if (method != null) args = new[] { Convert(argument, method.GetParameters()[0].ParameterType) };
            }
            if (method == null)
            {
                method = methods.FirstOrDefault(m => Matches(m.GetParameters(), eventArgs));
                args = eventArgs;
            }
            if (method == null)
            {
                method = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
                args = new object[0];
            }
            if (method == null)
            {
                Debug.LogError("UnityEvent: no method " + methodName + " fitting the call on " + target.GetType().Name);
                return;
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static bool Matches(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length || args.Length == 0) return false;
            for (int i = 0; i < args.Length; i++)
                if (args[i] != null ? !parameters[i].ParameterType.IsInstanceOfType(args[i]) : parameters[i].ParameterType.IsValueType) return false;
            return true;
        }

        static bool Fits(object value, Type type)
        {
            if (type.IsInstanceOfType(value)) return true;
            return (type.IsPrimitive || type.IsEnum) && value is IConvertible;
        }

        static object Convert(object value, Type type)
        {
            if (type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, System.Convert.ToInt64(value));
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }

        /// <summary>A listener as the inspector sets it (see PersistentCall.Invoke); the asset loader calls this
        /// for a view's UnityEvent fields.</summary>
        internal void AddPersistentListener(Object target, string methodName, object argument)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        internal void InvokePersistent(object[] eventArgs)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToList()) call.Invoke(eventArgs);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { if (call != null) m_Calls.Add(call); }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in m_Calls.ToList()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { if (call != null) m_Calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in m_Calls.ToList()) call(arg0);
        }
    }
}
