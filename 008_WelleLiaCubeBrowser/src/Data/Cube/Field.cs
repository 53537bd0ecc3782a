/*
 * Defines serializable cube field types: CubeField pairs an Id with a Name, which ToString
 * returns, and MemberField also refers to a SplitItem, itself a plain CubeField.
 */
namespace WelleLia.CubeBrowser.Data.Cube
{
    [System.Serializable]
    public class CubeField
    {
        public uint Id { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

    [System.Serializable]
    public class MemberField : CubeField
    {
        public SplitItem SplitField { get; set; }
    }

    [System.Serializable]
    public class SplitItem : CubeField
    {
    }
}
