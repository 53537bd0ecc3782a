namespace Jallalin.MeldeRo.Package
{
    /// <summary>
    /// Dispatched by CubePackage.fromBytes (0x8C); nothing reads its content.
    /// </summary>
    class FactSheetListResponsePackage : CubePackage
    {
        public FactSheetListResponsePackage(byte[] input)
        {
        }
    }
}
