namespace Telririo.Common.PrintingX
{
    /// <summary>
    /// Feature switches read by the printing code.
    /// </summary>
    public interface IFeatureSettings
    {
        bool UseSecondZero { get; set; }

        int PointInTimeValuesBasedOn { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to use it&#39;s style.
        /// </summary>
        /// <value><c>true</c> if it&#39;s style should be used; otherwise, <c>false</c>.</value>
        bool UseItsStyle { get; set; }
    }
}
