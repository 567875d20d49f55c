using System.Reflection;

namespace Tests.Tools
{
    // Reaches the private handlers and fields of the tool forms, which the tests drive as the user would.
    static class Priv
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, All).GetValue(o);
        }

        public static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, All).SetValue(o, value);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, All).Invoke(o, args);
        }
    }
}
