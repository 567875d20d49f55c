using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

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

        // Runs start with the language value TraceBook stores under Chinese (HKCU\SOFTWARE\Really\language = 0); an
        // exception of a window's handler, which Windows Forms hands to Application.ThreadException, fails it too.
        public static void InChinese(Action start)
        {
            Exception thrown = null;
            ThreadExceptionEventHandler caught = (s, e) => thrown = e.Exception;
            Application.ThreadException += caught;
            object saved;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really"))
            {
                saved = key.GetValue("language");
                key.SetValue("language", 0);
            }
            try
            {
                start();
            }
            finally
            {
                Application.ThreadException -= caught;
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really"))
                    if (saved == null)
                        key.DeleteValue("language", false);
                    else
                        key.SetValue("language", saved);
            }
            Assert.Null(thrown);
        }
    }
}
