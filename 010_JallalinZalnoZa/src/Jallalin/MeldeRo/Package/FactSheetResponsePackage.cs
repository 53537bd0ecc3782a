namespace Jallalin.MeldeRo.Package
{
    /// <summary>
    /// Dispatched by CubePackage.fromBytes (0x8B); nothing reads its content.
    /// </summary>
    class FactSheetResponsePackage : CubePackage
    {
        public FactSheetResponsePackage(byte[] input)
        {
        }
    }
}
