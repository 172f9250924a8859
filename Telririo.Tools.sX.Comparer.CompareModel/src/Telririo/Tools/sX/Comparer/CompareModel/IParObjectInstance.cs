/*
 * Pairs an object name and instance number with a ParObjectHeader and a ParObjectPayload.
 */
#nullable disable

namespace Telririo.Tools.sX.Comparer.CompareModel;

public interface IParObjectInstance
{
    string ObjectName { get; }

    int InstanceNumber { get; }

    ParObjectHeader Header { get; }

    ParObjectPayload Payload { get; }
}
