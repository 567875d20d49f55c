// EWS.Utility.Provider.IDAL<T>: the data access interface an entity's DAL extends (ISysDictionaryDAL adds its own members).
namespace EWS.Utility.Provider
{
    public interface IDAL<T>
    {
    }
}
