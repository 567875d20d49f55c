namespace FenmeNo.BBT.Client.Application
{
    public enum ApplicationStartupMode
    {
        PrepareNew = 1,
        PrepareExist = 2,
        Teach = 3
    }
}
