// FenmeNo.BBT.API.Contract.Entity.ResourceType: the resource groups; each value is the last number of its group as the explorer groups them.
namespace FenmeNo.BBT.API.Contract.Entity
{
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
