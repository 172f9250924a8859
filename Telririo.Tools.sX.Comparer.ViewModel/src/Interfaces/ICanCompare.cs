/*
 * Reports through CanCompare whether the implementer is ready to compare.
 */
namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    public interface ICanCompare
    {
        bool CanCompare { get; }
    }
}
