/*
 * Accepts only non-null paths to existing files whose extension is exactly ".sxa", compared
 * case-sensitively.
 */
using System.IO;

namespace Telririo.Tools.sX.Comparer.ViewModel.Validators
{
    public class SxaFileValidator : ISxaFileValidator
    {
        public bool Validate(string filePath) =>
            filePath != null && File.Exists(filePath) && new FileInfo(filePath).Extension == ".sxa";
    }
}
