/*
 * Exception whose only constructor takes a message and passes it to the base Exception.
 */
using System;

namespace Jallalin.ZalnoZa.Exceptions
{
    class InvalidStructureException : Exception

    {
        #region Constructors
        public InvalidStructureException(string message)
            : base(message)
        {

        }
        #endregion

    }
}
