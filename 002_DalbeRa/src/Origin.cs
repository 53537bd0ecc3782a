namespace DalbeRa
{
    /// <summary>
    /// Ordered by how directly the figure was obtained, from modeled up to primary.
    /// </summary>
    public enum Origin
    {
        //also possibly unknown, that is next
        NotAvailable = 0,
        Modeled = 1,
        RE_estimate = 2,
        Source_estimate = 3,
        Reported_unquoted = 4,
        Reported_quoted = 5,
        Primary=6
    }
}
