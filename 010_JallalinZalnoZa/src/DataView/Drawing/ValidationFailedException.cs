/*
 * An exception type carrying no message or data; only its type distinguishes it.
 */
using System;

namespace Jallalin.ZalnoZa.DataView.Drawing
{
  internal class ValidationFailedException : Exception
  {
    public ValidationFailedException()
    {

    }

  }
}
