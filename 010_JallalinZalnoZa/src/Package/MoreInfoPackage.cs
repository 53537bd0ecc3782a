using System.Collections.Generic;
using Jallalin.MeldeRo.Package;

namespace Jallalin.ZalnoZa.Package
{
    /// <summary>
    /// Label/value pairs about a field: int n, then n × (str label, str value).
    /// </summary>
    class MoreInfoPackage : CubePackage
    {
        public List<string> Labels { get; } = new List<string>();
        public List<string> Values { get; } = new List<string>();

        public MoreInfoPackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            int count = br.ReadInt();
            for (int i = 0; i < count; i++)
            {
                Labels.Add(br.ReadString());
                Values.Add(br.ReadString());
            }
        }
    }
}
