using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Finds a running program by its name (the exe name without ".exe"). FloatTools and TraceBook both compile
/// this file. A program run by Mono is named after the runtime, so its command line is read as well.
/// </summary>
public class ProcessMatch
{
    private string[] m_names;

    public ProcessMatch(string[] names)
    {
        m_names = names;
    }

    public Process GetMatchedProcess(Process[] processes)
    {
        foreach (Process process in processes)
        {
            foreach (string name in m_names)
            {
                if (String.Compare(GetName(process), name, true) == 0)
                {
                    return process;
                }
            }
        }
        return null;
    }

    private static string GetName(Process process)
    {
        try
        {
            string cmdline = "/proc/" + process.Id + "/cmdline";
            if (File.Exists(cmdline))
            {
                string[] args = File.ReadAllText(cmdline).Split('\0');
                int i = 0;
                if (Path.GetFileName(args[0]).StartsWith("mono"))
                {
                    for (i = 1; i < args.Length - 1 && args[i].StartsWith("-"); i++) ;
                }
                string program = args[i].Substring(args[i].LastIndexOfAny(new char[] { '/', '\\' }) + 1);
                return program.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? program.Substring(0, program.Length - 4) : program;
            }
            return process.ProcessName;
        }
        catch (Exception)
        {
            return "";
        }
    }
}
