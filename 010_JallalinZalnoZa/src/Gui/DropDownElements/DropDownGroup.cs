using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Gui.DropDownElements
{
    /// <summary>
    /// Groups drop-down buttons the way RibbonGroup groups ribbon buttons; with trackFocus set,
    /// focusing one button (by SetFocus or by a click on it) removes the focus from the last one.
    /// </summary>
    internal class DropDownGroup
    {
        private readonly List<DropDownButton> buttons = new List<DropDownButton>();
        private readonly bool trackFocus;
        private DropDownButton focusedButton;

        internal DropDownGroup(bool trackFocus)
        {
            this.trackFocus = trackFocus;
        }

        public List<DropDownButton> Buttons
        {
            get { return buttons; }
        }

        internal void Add(DropDownButton button)
        {
            buttons.Add(button);
            button.Group = this;
        }

        internal void SetFocus(DropDownButton source)
        {
            if (source == focusedButton)
                return;
            if ((focusedButton != null) && trackFocus)
                focusedButton.RemoveFocus();
            if (source == null)
                return;

            source.SetFocus();
            focusedButton = source;
        }
    }
}
