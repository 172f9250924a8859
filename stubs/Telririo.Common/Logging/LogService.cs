// Stand-in for the maker's logging library (Telririo.Common.Logging): hands every call on to log4net.
using System;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Config;

namespace Telririo.Common.Logging
{
    public class LogService : ILogService
    {
        private readonly ILog _log;

        public LogService(string name)
        {
            _log = LogManager.GetLogger(Assembly.GetCallingAssembly(), name);
        }

        public LogService(Type type)
        {
            _log = LogManager.GetLogger(type);
        }

        public static void Configure(FileInfo configFile)
        {
            XmlConfigurator.Configure(LogManager.GetRepository(Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly()), configFile);
        }

        public static void Shutdown()
        {
            LogManager.Shutdown();
        }

        public bool IsDebugEnabled => _log.IsDebugEnabled;

        public void Debug(string message) => _log.Debug(message);
        public void Debug(string message, Exception exception) => _log.Debug(message, exception);
        public void DebugFormat(string format, params object[] args) => _log.DebugFormat(format, args);
        public void Info(string message) => _log.Info(message);
        public void Info(string message, Exception exception) => _log.Info(message, exception);
        public void InfoFormat(string format, params object[] args) => _log.InfoFormat(format, args);
        public void Warn(string message) => _log.Warn(message);
        public void Warn(string message, Exception exception) => _log.Warn(message, exception);
        public void Error(string message) => _log.Error(message);
        public void Error(string message, Exception exception) => _log.Error(message, exception);
        public void Error(Exception exception) => _log.Error(exception.Message, exception);
        public void ErrorFormat(Exception exception, string format, params object[] args) => _log.Error(string.Format(format, args), exception);
    }
}
