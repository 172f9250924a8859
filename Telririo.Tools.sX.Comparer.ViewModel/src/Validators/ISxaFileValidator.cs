/*
 * Checks the file at the given path and returns whether it validates.
 */
namespace Telririo.Tools.sX.Comparer.ViewModel.Validators
{
    public interface ISxaFileValidator
    {
        bool Validate(string filePath);
    }
}
