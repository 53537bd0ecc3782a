using System;

namespace Jallalin.ZalnoZa.Gui.CbScript
{
    /// <summary>
    /// If a proper cb script command cannot be read, an exception of type CbScriptException is thrown
    /// </summary>
    internal class CbScriptException : Exception
    {
        /// <summary>
        /// Only the message is kept; no inner exception is carried.
        /// </summary>
        public CbScriptException(string message) : base(message)
        {

        }
    }
}
