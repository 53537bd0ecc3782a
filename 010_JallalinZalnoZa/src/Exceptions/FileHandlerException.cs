using System;

namespace Jallalin.ZalnoZa.Exceptions
{
    /// <summary>
    /// Raised for errors in file handling. The message is the only detail it carries.
    /// </summary>
    class FileHandlerException : Exception
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FileHandlerException"/> class.
        /// </summary>
        public FileHandlerException(string message) : base(message)
        {
        }

        #endregion
    }
}
