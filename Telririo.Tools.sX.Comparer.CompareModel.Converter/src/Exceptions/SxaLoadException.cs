using System;
using System.ComponentModel;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Exceptions
{
    /// <summary>
    /// Provides an exception that will be thrown in case an error occurs while trying to get the sxa.
    /// </summary>
    public class SxaLoadException : Exception
    {
        /// <summary>
        /// Kept separate from the exception message so the text shown to the user can be localized
        /// while the base message holds debug detail.
        /// </summary>
        [Localizable(true)]
        public string UserMessage { get; }

        /// <inheritdoc />
        public SxaLoadException(string userMessage) => UserMessage = userMessage;

        /// <inheritdoc />
        public SxaLoadException(string debugMessage, string userMessage) : base(debugMessage) => UserMessage = userMessage;

        /// <inheritdoc />
        public SxaLoadException(string debugMessage, string userMessage, Exception inner) : base(debugMessage, inner) => UserMessage = userMessage;
    }
}
