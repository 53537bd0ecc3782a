/*
 * A ribbon button that flips between the Selected and Standard states on each left click inside
 * its bounds, and then raises the usual click event.
 */
namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal class RibbonToggleButton : RibbonButtonSimple
    {
        /// <summary>
        /// Setting replaces the whole State with either Selected or Standard, so any other flag
        /// held in State is cleared.
        /// </summary>
        public bool Selected
        {
            get => (State & possibleStates.Selected) == possibleStates.Selected;
            set => State = value ? possibleStates.Selected : possibleStates.Standard;
        }

        internal RibbonToggleButton(string text) : base(text)
        {
        }

        internal RibbonToggleButton(string text, Image icon) : base(text, icon)
        {
        }

        internal override bool MouseClick(MouseEventArgs e)
        {
            if (!Enabled)
            {
                // A disabled button still swallows clicks inside its bounds: it reports them as
                // handled without toggling or firing.
                return Bounds.Contains(e.Location);
            }

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (Bounds.Contains(e.Location))
                {
                    State =
                        Selected
                            ? possibleStates.Standard
                            : possibleStates.Selected;
                    fireRibbonButtonClicked(this);
                    return true;
                }
            }
            return false;
        }
    }
}
