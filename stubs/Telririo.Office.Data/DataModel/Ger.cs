// Stand-in for the office application's data model (com.telririo.datamodel.ger): model versions and the elements the
// file persistence names.
using System;
using System.Collections.Generic;
using com.telririo.configfwk.datamodel;

namespace com.telririo.datamodel.ger
{
    /// <summary>
    /// A model version of the office data; its number is the model version a project file states.
    /// </summary>
    public class ScalaModelVersion
    {
        public static readonly ScalaModelVersion CurrentVersion = new ScalaModelVersion(14);
        public static readonly ScalaModelVersion PreviousVersion = new ScalaModelVersion(12);
        public static readonly ScalaModelVersion PrePreviousVersion = new ScalaModelVersion(11);

        private readonly int _number;

        private ScalaModelVersion(int number)
        {
            _number = number;
            version = number.ToString();
        }

        public readonly string version;

        public static explicit operator int(ScalaModelVersion modelVersion) => modelVersion._number;
    }

    [Serializable]
    public class Attachment : GerConfigElement
    {
    }

    [Serializable]
    public class Knoten : GerConfigElement
    {
    }

    [Serializable]
    public class KnotenVersion : GerConfigElement
    {
        public int Version { get; set; }

        public VersionStamps CreateVersionStamps()
        {
            var stamps = new VersionStamps();
            stamps.Stamps[ID] = Version;
            return stamps;
        }
    }

    /// <summary>
    /// Version numbers by element.
    /// </summary>
    public class VersionStamps
    {
        public Dictionary<string, int> Stamps { get; } = new Dictionary<string, int>();

        public void SetMaximumVersionStamps(VersionStamps other)
        {
            foreach (var stamp in other.Stamps)
            {
                if (!Stamps.TryGetValue(stamp.Key, out var version) || version < stamp.Value)
                {
                    Stamps[stamp.Key] = stamp.Value;
                }
            }
        }
    }
}

namespace Telririo.Common.User
{
    public interface IUserLoginInfo
    {
        string UserName { get; }
    }
}

namespace Telririo.Office.Data.BasePersistence.Contracts
{
    public interface IUserInfo
    {
        string Name { get; }
    }
}
