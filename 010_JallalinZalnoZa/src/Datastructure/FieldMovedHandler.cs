/*
 * Callback signature taking the DataManager, a CubeField, from and to positions, and an index.
 */
using System.Linq;

namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void FieldMovedHandler(DataManager source, CubeField field, FieldPosition from, FieldPosition to, int index);
}
