namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    /// <summary>
    /// The table style of table legends; it looks like the legend style.
    /// </summary>
    internal class TelririoTableLegendStyle : TelririoLegendStyle
    {
        public TelririoTableLegendStyle(string styleId)
            : base(styleId)
        {
        }
    }
}
