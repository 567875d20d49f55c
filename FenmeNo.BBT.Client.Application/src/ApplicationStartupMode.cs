namespace FenmeNo.BBT.Client.Application
{
    public enum ApplicationStartupMode
    {
        PrepareNew = 1,
        PrepareExist = 2,
        Teach = 3,
        // The names the client parts use: Save edits an existing courseware (can cover it), Open teaches from it, full screen.
        Save = PrepareExist,
        Open = Teach,
        EduTraceExplorer = Teach
    }
}
