/*
 * Four value filter kinds, with None as the zero default value.
 */
using System;

namespace Jallalin.ZalnoZa.Datastructure
{
    enum ValueFilterType
    {
        None,
        Top,
        Range,
        SelectionTool
    }
}
