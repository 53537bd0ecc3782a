/*
 * Keeps one object in a static field that any code in the assembly can read or set.
 */
using System;

namespace Jallalin.ZalnoZa.Library
{
    class DragAndDrop
    {
        internal static Object DraggedObject;
    }
}
