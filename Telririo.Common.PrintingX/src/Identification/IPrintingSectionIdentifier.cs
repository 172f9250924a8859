namespace Telririo.Common.PrintingX.Identification
{
    /// <summary>
    /// Identifies a printing section.
    /// </summary>
    public interface IPrintingSectionIdentifier
    {
    }
}
