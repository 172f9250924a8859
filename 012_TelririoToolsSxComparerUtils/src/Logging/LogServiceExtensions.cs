using System;
using Telririo.Common.Logging;

namespace Telririo.Tools.Sx.Comparer.Utils.Logging
{
	public static class LogServiceExtensions
	{
		public static Boolean IsDebugEnabled(this ILogService logService)
		{
			// Only a concrete LogService exposes the flag; any other implementation counts as
			// debug disabled.
			var log = logService as LogService;
			return log != null && log.IsDebugEnabled;
		}

		public static void Debug(this ILogService logService, Func<String> messageBuilder)
		{
			// Returning early skips building the message when debug output is off.
			if (!logService.IsDebugEnabled())
				return;

			var message = messageBuilder();
			logService.Debug(message);
		}
	}
}
