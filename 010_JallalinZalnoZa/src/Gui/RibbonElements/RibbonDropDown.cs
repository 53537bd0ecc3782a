/*
 * Declares a class with no state and a constructor that does nothing.
 */
namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    internal class RibbonDropDown
    {
        #region Construction

        public RibbonDropDown()
        {
            ;
        }

        #endregion
    }
}
