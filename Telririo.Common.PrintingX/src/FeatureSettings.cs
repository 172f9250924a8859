/*
 * Holds two feature switches; PointInTimeValuesBasedOn is 0 when UseSecondZero is set, else 1.
 */
namespace Telririo.Common.PrintingX
{
    public class FeatureSettings : IFeatureSettings
    {
        public bool UseSecondZero { get; set; }
        public int PointInTimeValuesBasedOn => UseSecondZero ? 0 : 1;
        public bool UseItsStyle { get; set; }
    }
}
