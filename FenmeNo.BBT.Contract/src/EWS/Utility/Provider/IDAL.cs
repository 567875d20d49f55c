namespace EWS.Utility.Provider
{
    /// <summary>
    /// The data access interface an entity's DAL extends (ISysDictionaryDAL adds its own members).
    /// </summary>
    public interface IDAL<T>
    {
    }
}
