/*
 * Interfaces for a tree of printable content, where categories carry a name and nested entries
 * (categories or items), items carry a name, and a reader returns the entries for a given version
 * id.
 */
using System.Collections.Generic;

namespace Telririo.Common.PrintingX.Availability
{
	/// <summary>
	/// An entry of the printable content: a category or an item.
	/// </summary>
	public interface IAvailablePrintingEntry
	{
	}

	public interface IAvailablePrintEntriesReader
	{
		IEnumerable<IAvailablePrintingEntry> GetAvailablePrintEntries(System.Guid intersectionVersionId);
	}

	public interface IAvailablePrintingCategory : IAvailablePrintingEntry
	{
		string Name { get; }

		IEnumerable<IAvailablePrintingEntry> Entries { get; }
	}

	/// <summary>
	/// An object is an item that also has an identifier.
	/// </summary>
	public interface IAvailablePrintingObject : IAvailablePrintingItem, IAvailablePrintingEntry
	{
		string Identifier { get; }
	}

	public interface IAvailablePrintingItem : IAvailablePrintingEntry
	{
		string Name { get; }
	}
}
