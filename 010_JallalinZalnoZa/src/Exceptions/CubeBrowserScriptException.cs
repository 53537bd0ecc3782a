using System;

namespace Jallalin.ZalnoZa.Exceptions
{
    /// <summary>
    /// Raised for errors in cube browser scripts. The message is the only detail it carries.
    /// </summary>
    class CubeBrowserScriptException : Exception
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CubeBrowserScriptException"/> class.
        /// </summary>
        public CubeBrowserScriptException(string message) : base(message)
        {
        }

        #endregion
    }
}
