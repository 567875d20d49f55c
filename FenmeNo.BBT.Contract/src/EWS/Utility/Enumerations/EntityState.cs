namespace EWS.Utility.Enumerations
{
    /// <summary>
    /// The states of a contract entity; each entity names the pair "as loaded" / "changed" its own way.
    /// </summary>
    public enum EntityState
    {
        Persistent = 1,
        KeepOriginal = 1,
        Unchanged = 1,
        Original = 1,
        Dirty = 2,
        Modify = 2,
        Changed = 2,
        Modified = 2
    }
}
