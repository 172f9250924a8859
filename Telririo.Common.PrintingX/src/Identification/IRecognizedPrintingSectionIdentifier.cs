using System;

namespace Telririo.Common.PrintingX.Identification
{
    /// <summary>
    /// Defines a printing section identifier that identifies itself by its name and by its signature.
    /// </summary>
    public interface IRecognizedPrintingSectionIdentifier : IPrintingSectionIdentifier
    {
        /// <summary>
        /// The section name.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Indicates whether another recognized printing section identifier matches this one.
        /// </summary>
        /// <param name="other">Another printing section identifier.</param>
        /// <returns><c>true</c> if names and signature are equal, <c>false</c> otherwise.</returns>
        Boolean Matches(IRecognizedPrintingSectionIdentifier other);
    }
}
