/*
 * Exception with no message or data; only its type tells a catcher what happened.
 */
using System;

namespace Jallalin.ZalnoZa.Exceptions
{
    class LoadErrorException : Exception
    {
        #region Constructors

        public LoadErrorException()
        {

        }



        #endregion
    }
}
