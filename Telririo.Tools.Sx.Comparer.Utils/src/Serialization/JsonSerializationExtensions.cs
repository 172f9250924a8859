/*
 * Serializes any object to indented JSON with enums written by name.
 */
using System;
using Newtonsoft.Json;

namespace Telririo.Tools.Sx.Comparer.Utils.Serialization
{
	public static class JsonSerializationExtensions
	{
		/// <summary>
		/// Built once on first use and shared by every later ToJson call; Lazy's default mode makes
		/// that initialization thread-safe.
		/// </summary>
		private static readonly Lazy<JsonSerializerSettings> _jsonSerializerSettings = new Lazy<JsonSerializerSettings>(() =>
		{
			var settings = new JsonSerializerSettings();
			settings.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
			settings.Formatting = Formatting.Indented;
			return settings;
		});

		public static string ToJson(this Object obj)
		{
			return JsonConvert.SerializeObject(obj, _jsonSerializerSettings.Value);
		}
	}
}
