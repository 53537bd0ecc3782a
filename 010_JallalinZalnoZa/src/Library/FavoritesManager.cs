/*
 * Argument-free callback raised to signal that the favorites changed.
 */
namespace Jallalin.ZalnoZa.Library
{
    public delegate void FavoritesChangedHandler();
}
