using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Prisavia.Common.Surface
{
    /// <summary>The return type of a plugin method that returns nothing.</summary>
    public sealed class VoidCallback
    {
    }

    /// <summary>One argument of a plugin call; bound to the method by position.</summary>
    [Serializable]
    public class Parameter
    {
        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    /// <summary>What to call: the assembly (by its GuidAttribute), the type, the method and its arguments.</summary>
    [Serializable]
    public class PluginCond
    {
        public PluginCond()
        {
            Parameters = new List<Parameter>();
        }

        public string Guid { get; set; }
        public string TypeName { get; set; }
        public string MethodName { get; set; }
        public List<Parameter> Parameters { get; private set; }
    }

    /// <summary>Calls a public method of a type in a loaded assembly, on a new instance.</summary>
    public class BaseFactory
    {
        public object Invoke(PluginCond cond)
        {
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().First(a =>
            {
                var guid = a.GetCustomAttributes(typeof(GuidAttribute), false).Cast<GuidAttribute>().FirstOrDefault();
                return guid != null && string.Equals(guid.Value, cond.Guid, StringComparison.OrdinalIgnoreCase);
            });
            Type type = assembly.GetType(cond.TypeName, true);
            MethodInfo method = type.GetMethods().First(m => m.Name == cond.MethodName && m.GetParameters().Length == cond.Parameters.Count);
            object target = Activator.CreateInstance(type);
            try
            {
                return method.Invoke(target, cond.Parameters.Select(p => p.Value).ToArray());
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public T Invoke<T>(PluginCond cond)
        {
            object result = Invoke(cond);
            if (typeof(T) == typeof(VoidCallback) || result == null)
                return default(T);
            return (T)result;
        }
    }
}
