/*
 * Writes log lines to Trace. Each line is prefixed with the class and method names given at
 * construction and with a priority. The parameter, exception and unhandled-exception helpers all
 * go through Log, each with a fixed priority.
 */
using System;
using System.Diagnostics;

namespace SVGLib
{
    /// <summary>
    /// Logger SvgDoc uses while inserting XML fragments; it writes to Trace.
    /// </summary>
    public class ErrH
    {
        public enum _LogPriority
        {
            Info,
            Warning,
            Error
        }

        private string m_strClass;
        private string m_strMethod;

        public ErrH(string strClass, string strMethod)
        {
            m_strClass = strClass;
            m_strMethod = strMethod;
        }

        public void Log(string strMessage, _LogPriority priority)
        {
            // For example, class SvgDoc, method Add, Warning and "x" give "SvgDoc.Add [Warning]
            // x"; the priority prints as its enum name.
            Trace.WriteLine(m_strClass + "." + m_strMethod + " [" + priority + "] " + strMessage);
        }

        public void LogParameter(string strName, string strValue)
        {
            Log(strName + " = " + strValue, _LogPriority.Info);
        }

        public void LogException(Exception e)
        {
            Log(e.ToString(), _LogPriority.Error);
        }

        public void LogUnhandledException()
        {
            Log("unhandled exception", _LogPriority.Error);
        }
    }
}
