/*
 * Exception that carries only a message, internal to this assembly.
 */
using System;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    class WriteAssetException: Exception
    {
        public WriteAssetException(string message) : base(message) { 
        }
    }
}
