namespace Jallalin.ZalnoZa.Datastructure 
{
    /// <summary>
    /// Idle is 0, so a new status value starts as Idle.
    /// </summary>
    enum DataManagerStatus
    {
        Idle,
        Loading,
        ServerFailed
    };
}
