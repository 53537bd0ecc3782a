/*
 * Stores a path and passes the new instance to FileHandler.GetTabInfo; ToString shows Name.
 */
using Jallalin.ZalnoZa.IO;

namespace Jallalin.ZalnoZa.Datastructure
{
	internal class Favorite
	{
		public string Name { get; set; }
		public string Path { get; set; }
		public int CubeID { get; set; }

		public Favorite(string path)
		{
			Path = path;
			FileHandler.GetTabInfo(this);
		}
		
		public override string ToString()
		{
			return Name;
		}

	}
}
