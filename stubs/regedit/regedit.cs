// Stand-in for Windows' regedit.exe (host program): there is no Windows registry editor here. "regedit /s file.reg"
// is accepted and ends at once, so callers that import a .reg file (FolderOption, TraceBook) can run on.
class Regedit
{
    static int Main(string[] args)
    {
        return 0;
    }
}
