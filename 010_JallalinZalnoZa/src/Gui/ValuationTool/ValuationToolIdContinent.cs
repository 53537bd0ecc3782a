/*
 * Exposes fixed numeric IDs for continents and for oil and gas categories as read-only instance
 * properties, so callers need an instance to read them.
 */
namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public class ValuationToolIdContinent
    {
        public uint ID { get { return 869525; } }
        public uint Australia { get { return 12677396; } }
        public uint Asia { get { return 869530; } }
        public uint MiddleEast { get { return 869531; } }
        public uint Africa { get { return 869532; } }
        public uint AmericaS { get { return 869533; } }
        public uint AmericaN { get { return 869534; } }
        public uint Europe { get { return 869535; } }
        public uint Russia { get { return 26361835; } }

        /// <summary>
        /// These five values equal those in ValuationToolIdOilAndGasCategory; changing one set
        /// without the other makes them disagree.
        /// </summary>
        public uint OilAndGasCategory { get { return 28164114; } }
        public uint CrudeOil { get { return 51686150; } }
        public uint Condensate { get { return 28164119; } }
        public uint Ngl { get { return 28164120; } }
        public uint Gas { get { return 28164123; } }
    }
}
