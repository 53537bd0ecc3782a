/*
 * Callback signature passing an integer progress value and a text string.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void ProgressHandler(int progress, string text);
}
