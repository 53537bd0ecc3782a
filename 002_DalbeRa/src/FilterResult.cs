/*
 * Three-way outcome ordered bad, review, good by number; default(FilterResult) is review, since it
 * holds 0.
 */
namespace DalbeRa
{
    public enum FilterResult
    {
        bad = -1,
        review = 0,
        good = 1
    }
}
