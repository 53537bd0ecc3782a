/*
 * Lists fixed IDs as constants: ID, which is 65761368, and twelve member values, one for each
 * number from 65761372 to 65761383.
 */
namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public class ValuationToolIdUnconventionalDetail
    {
        public const uint ID = 65761368;
        public const uint OtherLiquid = 65761373;
        public const uint Conventiona = 65761372;
        public const uint Arcti = 65761383;
        public const uint OilShale = 65761374;
        public const uint OilSandsMining = 65761375;
        public const uint OilSands = 65761376;
        public const uint ExtraHeavyOi = 65761377;
        public const uint TightLiquidsPlay = 65761378;
        public const uint ShaleOilPlay = 65761379;
        public const uint ShaleGasPlay = 65761380;
        public const uint TightGa = 65761381;
        public const uint CoalbedMethan = 65761382;
    }
}
