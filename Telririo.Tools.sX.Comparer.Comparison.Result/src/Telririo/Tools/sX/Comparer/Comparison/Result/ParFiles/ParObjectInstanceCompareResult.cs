/*
 * Immutable outcome for one numbered instance of a named object, stating whether it differed; the
 * constructor fixes every value.
 */
using Telririo.Tools.sX.Comparer.Comparison.Result.Api.ParFiles.Parsable;

namespace Telririo.Tools.sX.Comparer.Comparison.Result.ParFiles;

public class ParObjectInstanceCompareResult : IParObjectInstanceCompareResult
{
    public bool IsDifferent { get; }
    public string ObjectName { get; }
    public int InstanceNumber { get; }

    public ParObjectInstanceCompareResult(string objectName, int instanceNumber, bool isDifferent)
    {
        ObjectName = objectName;
        InstanceNumber = instanceNumber;
        IsDifferent = isDifferent;
    }
}
