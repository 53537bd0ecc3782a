namespace Jallalin.ZalnoZa.Datastructure
{
	/// <summary>
	/// Base class for Split Fields and Datafields Items, so that they can share method between them
	/// </summary>
	public abstract class Item
	{
	    /// <summary>
	    /// Text shown for the item in the table and in charts.
	    /// </summary>
	    public abstract string Caption { get; }
	}
}
