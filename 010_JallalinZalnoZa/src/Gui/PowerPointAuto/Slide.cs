/*
 * Declares three callbacks that each pass one count, for processed slides, slide total and a
 * finished cube run, and four numbered shape kinds from Table zero to Map three.
 */
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.PowerPointAuto
{
    public delegate void SlideProccessedHandle(int count);
    public delegate void SlideCountHandle(int count);
    public delegate void AutoCubeFinishedHandle(int count);
}

namespace Jallalin.ZalnoZa.Gui.PowerPointAuto
{
    internal enum CubeAutoShapeType
    {
        Table = 0,
        Chart = 1,
        Report = 2,
        Map = 3
    }
}
