/*
 * Declares two parameterless callback types, one for skipping and one for updating.
 */
using System.Security;

namespace Jallalin.ZalnoZa
{
	internal delegate void SkipHandler();

	internal delegate void UpdateHandler();
}
