/*
 * Immutable descriptive record of an intersection: its number, name and version, the time of its
 * last change and who made it, all set once in the constructor.
 */
using System;

namespace Telririo.Tools.sX.Comparer.ReportModel
{
    public class IntersectionInfo
    {
        public int Number { get; }

        public string Name { get; }

        public Version Version { get; }

        public DateTime LastChange { get; }

        public string UserWhoDidLastChange { get; }

        public IntersectionInfo(string name, int number, DateTime lastChange, string userWhoDidLastChange, Version version)
        {
            Name = name;
            Number = number;
            LastChange = lastChange;
            UserWhoDidLastChange = userWhoDidLastChange;
            Version = version;
        }

    }
}
