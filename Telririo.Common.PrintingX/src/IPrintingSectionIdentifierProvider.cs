/*
 * Checks whether a section key is known and maps such a key to a section identifier.
 */
using Telririo.Common.PrintingX.Identification;

namespace Telririo.Common.PrintingX
{
	public interface IPrintingSectionIdentifierProvider
	{
		bool HasSectionKey(string printingSectionKey);
		IPrintingSectionIdentifier GetSectionIdentifier(string printingSectionKey);
	}
}
