/*
 * Splits text on the platform newline or a bare \n, keeping empty lines: "a\n\nb" yields "a", "",
 * "b".
 */
using System;
using System.Collections.Generic;

namespace Telririo.Common.PrintingX.Document
{
    public static class StringExtensions
    {
        public static IEnumerable<string> GetLines(this string text)
        {
            string[] separator = new [] {Environment.NewLine, "\n"};
            return text.Split(separator, StringSplitOptions.None);
        }
    }
}
