/*
 * Carries no message or data; only its type identifies a chart drawing failure.
 */
using System;

namespace Jallalin.ZalnoZa.Exceptions
{
    class ChartDrawerFailedException : Exception
    {
        public ChartDrawerFailedException()
        {

        }
    }
}
