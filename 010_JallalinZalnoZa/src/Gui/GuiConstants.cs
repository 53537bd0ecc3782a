/*
 * Compile-time constants giving sizes for the preferences form, its buttons, button panel and
 * panel, plus a folder name; const values are copied into each using assembly at compile time, so
 * changing them requires rebuilding those assemblies.
 */
namespace Jallalin.ZalnoZa.Gui
{
    static class GuiConstants
    {
        public const int PREFERENCES_FORM_WIDTH = 500;
        public const int PREFERENCES_FORM_HEIGHT = 600;

        public const int PREFERENCES_BUTTON_DEFAULT_WIDTH = 100;
        public const int PREFERENCES_BUTTON_DEFAULT_HEIGHT = 30;

        public const int PREFERENCES_BUTTON_PANEL_DEFAULT_WIDTH = 100;
        public const int PREFERENCES_BUTTON_PANEL_DEFAULT_HEIGHT= 300;


        public const int PREFERENCES_PANEL_DEFAULT_WIDTH = 280;
        public const int PREFERENCES_PANEL_DEFAULT_HEIGHT= 300;

        public const string CUSTOM_LAYERS_FOLDER = "Layers";
    }
}
