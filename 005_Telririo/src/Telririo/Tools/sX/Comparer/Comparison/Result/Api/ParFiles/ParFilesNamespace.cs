namespace Telririo.Tools.sX.Comparer.Comparison.Result.Api.ParFiles
{
}
