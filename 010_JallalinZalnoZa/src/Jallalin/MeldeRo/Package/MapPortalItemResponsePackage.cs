namespace Jallalin.MeldeRo.Package
{
    /// <summary>
    /// Dispatched by CubePackage.fromBytes (0x8D); nothing reads its content.
    /// </summary>
    class MapPortalItemResponsePackage : CubePackage
    {
        public MapPortalItemResponsePackage(byte[] input)
        {
        }
    }
}
