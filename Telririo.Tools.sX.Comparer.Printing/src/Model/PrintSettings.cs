/*
 * Records whether a printout should happen and where the .docx goes; CancelPrint yields
 * PerformPrint false with an empty path, so callers should check PerformPrint before using
 * DocxFilePath.
 */
namespace Telririo.Tools.sX.Comparer.Printing.Model
{
    public class PrintSettings
    {
        private PrintSettings(bool performPrint, string docxFilePath)
        {
            PerformPrint = performPrint;
            DocxFilePath = docxFilePath;
        }

        public static PrintSettings PerformPrintTo(string docxFilePath)
        {
            return new PrintSettings(true, docxFilePath);
        }

        public static PrintSettings CancelPrint()
        {
            return new PrintSettings(false, string.Empty);
        }

        public string DocxFilePath { get; }
        public bool PerformPrint { get; }
    }
}
