/*
 * Holds a model version and a SipType; Type starts at SipType.Unknown and ModelVersion at 0.
 */
namespace Telririo.Shared.Files.Types.SipFiles
{
    public class SipInformation
    {
        public int ModelVersion { get; set; }
        public SipType Type { get; set; }

        public SipInformation()
        {
            Type = SipType.Unknown;
        }
    }
}
