namespace Jallalin.MeldeRo.Package
{
    /// <summary>
    /// Dispatched by CubePackage.fromBytes (0x89); nothing reads its content.
    /// </summary>
    class MissingItemsResponsePackage : CubePackage
    {
        public MissingItemsResponsePackage(byte[] input)
        {
        }
    }
}
