/*
 * Holds fixed IDs for the category and its four members; ValuationToolProductionPackage.Create
 * uses the same numbers as literals.
 */
namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public class ValuationToolIdOilAndGasCategory
    {
        public uint ID { get { return 28164114; } }

        public uint CrudeOil { get { return 51686150; } }
        public uint Condensate { get { return 28164119; } }
        public uint Ngl { get { return 28164120; } }
        public uint Gas { get { return 28164123; } }
    }
}
