namespace DalbeRa
{
    /// <summary>
    /// Localizes an emission producing facility based on emission type required to estimate emissions arising from combustions
    /// </summary>
    public enum DetailType
    {
        /// <summary>
        /// The explicit 0 makes fuel the default value of an unset DetailType.
        /// </summary>
        fuel = 0,
        Flared,
        Injected,
        Sales
    }
}
