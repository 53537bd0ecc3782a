/*
 * Exception that keeps the file name it was given in FileName and passes no message to the base
 * Exception.
 */
using System;

namespace Jallalin.ZalnoZa.Exceptions
{
    class InvalidFileFormatException : Exception
    {

        #region Properties

        public string FileName { get; private set; }

        #endregion


        #region Constructors
        public InvalidFileFormatException(string filename)
        {
            FileName = filename;
        }
        #endregion
    }
}
