// Stand-in for the maker's logging library (Telririo.Common.Logging): the members the parts call.
using System;

namespace Telririo.Common.Logging
{
    public interface ILogService
    {
        bool IsDebugEnabled { get; }
        void Debug(string message);
        void Debug(string message, Exception exception);
        void DebugFormat(string format, params object[] args);
        void Info(string message);
        void Info(string message, Exception exception);
        void InfoFormat(string format, params object[] args);
        void Warn(string message);
        void Warn(string message, Exception exception);
        void Error(string message);
        void Error(string message, Exception exception);
        void Error(Exception exception);
        void ErrorFormat(Exception exception, string format, params object[] args);
    }
}
