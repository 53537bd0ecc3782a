/*
 * Interface for the images a ribbon is built from: three background slices, three StateImages sets
 * for simple buttons, two SplitButtonImages sets and a drop-down arrow.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    interface RibbonImages
    {

        Image BackgroundLeft { get; }
        Image BackgroundMiddle { get; }
        Image BackgroundRight { get; }

        StateImages SimpleButtonLeft { get; }
        StateImages SimpleButtonMiddle { get; }
        StateImages SimpleButtonRight { get; }

        SplitButtonImages SplitButtonTop { get; }
        SplitButtonImages SplitButtonBottom { get; }

        Image DropDownArrow { get; }
    }
}
