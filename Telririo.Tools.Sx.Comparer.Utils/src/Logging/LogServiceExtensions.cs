/*
 * Adds debug-gated logging to ILogService: debug counts as enabled only for the concrete
 * LogService with debug on. Only then do message builders run, which DebugJson uses to defer
 * serialization.
 */
using System;
using Telririo.Common.Logging;
using Telririo.Tools.Sx.Comparer.Utils.Serialization;

namespace Telririo.Tools.Sx.Comparer.Utils.Logging
{
	public static class LogServiceExtensions
	{
		public static Boolean IsDebugEnabled(this ILogService logService)
		{
			// Any other ILogService implementation is treated as debug-disabled, so its lazy debug
			// messages are dropped.
			var log = logService as LogService;
			return log != null && log.IsDebugEnabled;
		}

		public static void Debug(this ILogService logService, Func<String> messageBuilder)
		{
			if (!logService.IsDebugEnabled())
				return;

			// The builder runs only after the check passes, so costly messages are never built
			// when debug is off.
			logService.Debug(messageBuilder());
		}

		public static void DebugJson(this ILogService logService, Object obj)
		{
			// Serialization failures are logged instead of thrown, since debug output must never break a job.
			logService.Debug(() =>
			{
				try
				{
					return obj.ToJson();
				}
				catch (Exception exception)
				{
					return $"Could not serialize {obj?.GetType().Name}: {exception.Message}";
				}
			});
		}

		public static void LogException(this ILogService logService, Exception exception)
		{
			logService.Error(exception.Message, exception);
		}
	}
}
