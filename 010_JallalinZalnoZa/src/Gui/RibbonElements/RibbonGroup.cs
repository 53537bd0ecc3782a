/*
 * Groups ribbon buttons, setting each button's group back-reference on Add, and remembers which
 * button last received focus. When focus tracking is on, focusing a button removes focus from the
 * previous one. When it is off, earlier buttons keep their focus.
 */
#region

using System.Collections.Generic;

#endregion

namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    internal class RibbonGroup
    {
        #region Instance Fields

        public List<RibbonButton> Buttons { get { return _buttons; } }
        private readonly List<RibbonButton> _buttons = new List<RibbonButton>();

        private readonly bool trackFocus;
        private RibbonButton focusedButton;

        #endregion

        #region Construction

        internal RibbonGroup(bool trackFocus)
        {
            this.trackFocus = trackFocus;
        }

        #endregion

        #region Support methods

        internal void SetFocus(RibbonButton source)
        {
            // Refocusing the same button does nothing. That includes null when nothing is focused.
            if (source == focusedButton)
                return;
            // Without tracking, the previous button keeps its focus look. Only the remembered
            // reference changes.
            if ((focusedButton != null) && trackFocus)
                focusedButton.RemoveFocus();
            // A null source only clears focus and forgets the focused button.
            if (source == null)
            {
                focusedButton = null;
                return;
            }

            source.SetFocus();
            focusedButton = source;
        }

        internal void Add(RibbonButton button)
        {
            _buttons.Add(button);
            button.RibbonGroup = this;
        }

        #endregion
    }
}
