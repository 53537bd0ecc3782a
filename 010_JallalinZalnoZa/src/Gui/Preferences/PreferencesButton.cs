using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
	internal enum PreferencesButtonState
	{
		Standard,
		MouseOver,
		MouseDown
	}

	/// <summary>
	/// Passes the clicked button so one handler can serve several buttons.
	/// </summary>
	internal delegate void PreferencesButtonClickHandler(PreferencesButton button);
}
