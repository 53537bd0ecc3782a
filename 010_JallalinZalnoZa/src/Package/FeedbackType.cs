/*
 * Feedback kinds are numbered from one, so the default value zero matches no member.
 */
namespace Jallalin.ZalnoZa.Package
{
    public enum FeedbackType
    {
        BugReport = 1,
        FeatureRequest = 2,
        CellsCopiedReport = 3
    }
}
