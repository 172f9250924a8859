/*
 * Describes a controller software component by a name and three version parts held as strings. It
 * offers fixed instances for known versions and a table of which base components each hlc model
 * version may hold. Equality and hashing use the name plus all three parts, so separately built
 * instances with the same values match, for example when a list of the compatibility table is
 * searched. Version ordering turns the parts into integers only when it is asked, and treats null
 * or unparsable parts as 0.
 */
using System.Collections.Generic;

namespace Telririo.Shared.Files.Types.SxFiles
{
    /// <summary>
    /// A software component of a controller with its version (major.version.subversion). Two
    /// components are equal when name and all version parts are equal.
    /// </summary>
    public class Component
    {
        /// <summary>
        /// These are fixed instances, but Equals compares values, so a component built elsewhere
        /// with the same name and parts matches them even though it is a different object.
        /// </summary>
        public static readonly Component SxSmartV2 = new Component("SX_SMART", "2", "0", "0");
        public static readonly Component SxSmartV3 = new Component("SX_SMART", "3", "0", "0");
        public static readonly Component SxAdvancedV3 = new Component("SX_ADVANCED", "3", "0", "0");
        public static readonly Component SxAdvancedV31 = new Component("SX_ADVANCED", "3", "1", "0");
        public static readonly Component SxAdvancedV32 = new Component("SX_ADVANCED", "3", "2", "0");
        public static readonly Component SxAdvancedV33 = new Component("SX_ADVANCED", "3", "3", "0");
        public static readonly Component SxAdvancedV34 = new Component("SX_ADVANCED", "3", "4", "0");
        public static readonly Component SxAdvancedV35 = new Component("SX_ADVANCED", "3", "5", "0");
        public static readonly Component SxAdvancedV36 = new Component("SX_ADVANCED", "3", "6", "0");
        public static readonly Component SlxV2 = new Component("SLX", "2", "0", "0");
        public static readonly Component SlxV3 = new Component("SLX", "3", "0", "0");
        public static readonly Component PdmxV33 = new Component("PDMX", "3", "3", "0");
        public static readonly Component KernxV33 = new Component("KERNX", "3", "3", "0");
        public static readonly Component KernxV34 = new Component("KERNX", "3", "4", "0");
        public static readonly Component TaParametersInstanzV32 = new Component("TA_PARAMETERS_INSTANZ", "3", "2", "0");
        public static readonly Component TaParametersGlobalV32 = new Component("TA_PARAMETERS_GLOBAL", "3", "2", "0");
        public static readonly Component Sl4SxV34 = new Component("SL4SX", "3", "4", "0");
        public static readonly Component VspxV34 = new Component("VSPX", "3", "4", "0");

        /// <summary>
        /// The base components each hlc model version may hold.
        /// </summary>
        public static IDictionary<int, IEnumerable<Component>> ModelVersionCompatibilityMap { get; } = new Dictionary<int, IEnumerable<Component>>
        {
            {9, new[] {SxSmartV2}},
            {11, new[] {SxSmartV3, SxAdvancedV3}},
            {12, new[] {SxAdvancedV31, SxAdvancedV32}},
            {13, new[] {SxAdvancedV33}},
            {14, new[] {SxAdvancedV34}},
            {15, new[] {SxAdvancedV35, SxAdvancedV36}}
        };

        public string Name { get; }
        public string MajorVersion { get; }
        public string Version { get; }
        public string SubVersion { get; }

        public Component(string name, string majorVersion, string version, string subVersion)
        {
            Name = name;
            MajorVersion = majorVersion;
            Version = version;
            SubVersion = subVersion;
        }

        /// <summary>
        /// An external TA component, named as the hlc base gives it, without version.
        /// </summary>
        public static Component CreateExternalTa(string name)
        {
            // All version parts are null, so it equals only another external TA of the same name,
            // and the version comparison treats it as 0.0.0.
            return new Component(name, null, null, null);
        }

        /// <summary>
        /// Compares major version, version and subversion in that order; a missing part counts as 0.
        /// </summary>
        public bool IsSxAdvancedControllerBiggerOrEqual(int majorVersion, int version, int subVersion)
        {
            // Parts are compared left to right and the first unequal pair decides. Own 3.4.0
            // against 3.3.9 stops at index 1 and returns true because 4 > 3; against 3.5.0 it
            // returns false.
            var own = new[] {ToInt(MajorVersion), ToInt(Version), ToInt(SubVersion)};
            var other = new[] {majorVersion, version, subVersion};
            for (var i = 0; i < own.Length; i++)
            {
                if (own[i] != other[i])
                {
                    return own[i] > other[i];
                }
            }

            // All three parts are equal, so the "or equal" case returns true.
            return true;
        }

        private static int ToInt(string part)
        {
            // Null, empty or non-numeric parts become 0, so the parts "3", "x", "0" compare as
            // 3.0.0.
            return int.TryParse(part, out var value) ? value : 0;
        }

        public override bool Equals(object obj)
        {
            return obj is Component other && Name == other.Name && MajorVersion == other.MajorVersion
                   && Version == other.Version && SubVersion == other.SubVersion;
        }

        public override int GetHashCode()
        {
            // Equal components concatenate to the same string and so get the same hash, as Equals
            // requires; parts split differently, such as "1","23" and "12","3", may share a hash
            // but stay unequal.
            return (Name + MajorVersion + Version + SubVersion).GetHashCode();
        }
    }
}
