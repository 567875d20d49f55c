// Stand-in for Windows' cmd.exe (host program): callers (FolderOption, TraceBook, FloatTools) write "taskkill ... explorer.exe"
// and "explorer.exe" to its input to restart the Windows shell, which doesn't exist here. It reads its input to the end
// and ends.
class Cmd
{
    static int Main(string[] args)
    {
        while (System.Console.In.ReadLine() != null)
        {
        }
        return 0;
    }
}
