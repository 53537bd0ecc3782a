namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// Raised by TableViewMemberList for each member added or removed; the list and the member are
    /// passed.
    /// </summary>
    internal delegate void MemberListMemberHandler(TableViewMemberList sender, TableViewMember member);
}
