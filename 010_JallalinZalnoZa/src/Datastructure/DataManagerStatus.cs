namespace Jallalin.ZalnoZa.Datastructure 
{
    /// <summary>
    /// Idle is 0, so a new status value starts as Idle.
    /// </summary>
    enum DataManagerStatus
    {
        Idle,
        Loading,
        ServerFailed,
        // Other names callers use for the finished state: a request that completes sets Idle.
        Ok = Idle,
        Done = Idle
    };
}
