namespace Jallalin.ZalnoZa.Gui {
    /// <summary>
    /// Predefined array of buttons for the message form.
    /// </summary>
    public enum MessageFormButtons {
        
        /// <summary>
        /// Ok is 0 and therefore the default.
        /// </summary>
        Ok = 0,
        
        YesNo = 1,
    }
}
