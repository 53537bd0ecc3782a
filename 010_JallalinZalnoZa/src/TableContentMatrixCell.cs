/*
 * Immutable pairing of a cell's value with a flag marking it as a total; both are fixed at
 * construction.
 */
namespace Jallalin.ZalnoZa
{
	public struct TableContentMatrixCell
	{
		readonly object _value;
		readonly bool _isTotal;

		public object Value
		{
			get { return _value; }
		}

		public bool IsTotal
		{
			get { return _isTotal; }
		}

		public TableContentMatrixCell(object value, bool isTotal)
		{
			_value = value;
			_isTotal = isTotal;
		}
	}

}
