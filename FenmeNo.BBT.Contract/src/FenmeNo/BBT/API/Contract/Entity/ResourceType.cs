namespace FenmeNo.BBT.API.Contract.Entity
{
    /// <summary>
    /// The resource groups; each value is the last number of its group as the explorer groups them.
    /// </summary>
    public enum ResourceType
    {
        Unknow = 0,
        Picture = 31,
        Audio = 55,
        Video = 87,
        Office = 103,
        Plain = 123,
        Courseware = 250
    }
}
