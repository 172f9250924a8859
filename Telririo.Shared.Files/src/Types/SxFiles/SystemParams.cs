/*
 * Plain holder that SystemParamFile fills; FNr and ZNr stay 0 when their elements are missing.
 */
using System.Xml.Serialization;

namespace Telririo.Shared.Files.Types.SxFiles
{
    public class SystemParams
    {
        public int FNr { get; set; }

        public int ZNr { get; set; }

        public CommunicationType CommunicationType { get; set; }

        public ControlType ControlType { get; set; }
    }
}
