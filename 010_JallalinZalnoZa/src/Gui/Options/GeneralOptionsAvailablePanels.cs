namespace Jallalin.ZalnoZa.Gui.Options
{
	/// <summary>
	/// Defines settings for the tabs 
	/// using when the Preferences button is pressed
	/// </summary>
	public enum GeneralOptionsAvailablePanels
	{
		/// <summary>
		/// Only panel offered by the general Preferences dialog.
		/// </summary>
		Calculation
	}
}
