namespace Jallalin.ZalnoZa.Core
{
    /// <summary>
    /// Member field ids with a meaning of their own.
    /// </summary>
    internal static class MemberFieldMask
    {
        /// <summary>The id of no field (a map point or series without a member).</summary>
        public const uint None = 0;
    }
}
