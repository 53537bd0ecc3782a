/*
 * Bit flags from 0x1 to 0x20 that combine with bitwise OR; zero names no member, so Standard must
 * be set explicitly.
 */
using System;

namespace Jallalin.ZalnoZa.Design
{
    [Flags()]
    enum ControlStates
    {
        Standard = 0x00000001,
        MouseDown = 0x00000002,
        MouseOver = 0x00000004,
        Selected = 0x00000008,
        Active = 0x00000010,
        Disabled = 0x00000020
    }
}
