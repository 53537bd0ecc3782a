/*
 * Exception with only a parameterless constructor, carrying no message or member details.
 */
using System;

namespace Jallalin.ZalnoZa.Exceptions
{
    class MemberNotPresentException : Exception
    {
        #region Constructors
        public MemberNotPresentException()
        {

        }
        #endregion
    }
}
