/*
 * Collects the fixed entry names of an sx package and the rules built on them. TA file names are
 * composed as a prefix from GetTaPrefix plus the ".par" or ".cod" extension. IsValidAttachment
 * reuses these builders to exclude the fixed TA parameter files and the instance-structure file
 * from the ".cod"/".par" set. An instance-structure name exists only for the types listed in the
 * private set at the end of the class.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telririo.Shared.Files.Types.SxFiles
{
    public static class SxInnerFilenames
    {
        public const string C10_TEMPLATE_FILENAME = "IntersectionVersion.sot";
        public const string C10_SCALA7_CONTAINER_FILENAME = "container.zip";
        public const string C10_DEVICE_VARIABLES = "hlc_devvar.xml";
        public const string C10_XML_BASE_FILENAME = "hlc_base.xml";
        public const string C10_XML_SYSTEM_FILENAME = "hlc_system.xml";
        public const string C10_MAP_IMAGE_FILENAME = "map.png";
        public const string C10_TOPOLOGY_SVG_FILENAME = "topology.svg";
        public const string C10_FLOORPLAN_PDF_FILENAME = "floorplan.pdf";
        public const string C10_WIZARD_LAST_PAGE_FILENAME = "last_wizard_page.xml";
        public const string C10_WIZARD_PAGE_EDIT_STATE = "edited_pages_state.bin";
        public const string C10_WIZARD_PAGE_EDIT_STATE_V2 = "OBJECT_PAGE_META_INFO";
        public const string C10_PROPERTY_FILENAME = "core.properties";
        public const string C10_REPORTS_METADATA_FILENAME = "ReportsMetadata.bin";
        public const string C10_GLOBAL_PARAMETERS = "global.tlx";
        public const string C10_INSTANCE_PARAMETERS = "instance.tlx";
        public const string C10_MAP2X_FILENAME = "MAP.map";
        public const string SX_COMPONENTS_FILENAME = "components.xml";
        public static readonly string SX_META_FILE_EXTENSION = ".meta";
        public const string SX_TMP_PAR = "tmp.par";
        public const string SX_PDMX_PREFIX = "pdmx";
        public const string SX_SL4_SX_PREFIX = "sl";
        public const string SX_VSPX_PREFIX = "vsplus";
        public const string SX_FESA_PREFIX = "fesa";
        public const string SX_NORRA_PREFIX = "norra";
        public const string SX_STRIDE_PREFIX = "stride";
        public const string SX_TA_PARAMETER_EXTENSION = ".par";
        public const string SX_TA_CODE_EXTENSION = ".cod";
        public const string SX_SMART_UNFINISHED_CONFIGURATION = "UnfinishedConfiguration.sxs";

        public const string C10_TOPOLOGY_IMAGE_FILENAME = "topology.png";
        public const string C10_TOPOLOGY_IMAGE_PRINTING_FILENAME = "topology_printing.png";

        #region Ta Files

        /// <summary>
        /// The fixed-name checks use exact, case-sensitive equality, but the extension check
        /// ignores case. Examples: "pdmx.par", "vsplus_2.par" and "pdmxinstance.par" return false,
        /// while "custom.COD", "pdmx.cod" and "PDMX.par" return true. "notes.txt" returns false.
        /// </summary>
        public static bool IsValidAttachment(string fileName)
        {
            if (fileName == GetFileNameForTaPar(SxTrafficActuationType.Pdmx) ||
                fileName == GetFileNameForTaPar(SxTrafficActuationType.Slx) ||
                fileName == GetFileNameForTaPar(SxTrafficActuationType.Vspx) ||
                fileName == GetFileNameForVsPlus2Par() ||
                fileName == GetFileNameForTaPar(SxTrafficActuationType.Fesa) ||
                fileName == GetFileNameForTaPar(SxTrafficActuationType.Norra) ||
                fileName == GetFileNameForTaPar(SxTrafficActuationType.Stride))
            {
                return false;
            }

            if (IsTaUserParametersInstanceStructureFileName(fileName))
            {
                return false;
            }

            // GetExtension keeps only the last extension including the dot, so "a.b.par" gives
            // ".par". A name without an extension gives an empty string and returns false.
            var extension = Path.GetExtension(fileName);
            return (SX_TA_CODE_EXTENSION.Equals(extension, System.StringComparison.InvariantCultureIgnoreCase) ||
                SX_TA_PARAMETER_EXTENSION.Equals(extension, System.StringComparison.InvariantCultureIgnoreCase));

        }

        /// <summary>
        /// Exact, case-sensitive match against the three controller configuration names.
        /// </summary>
        public static bool IsSxControllerFile(string filename)
        {
            if (filename == C10_DEVICE_VARIABLES ||
                filename == C10_PROPERTY_FILENAME ||
                filename == C10_XML_SYSTEM_FILENAME)
            {
                return true;
            }
            return false;
        }

        public static string GetFileNameForTaPar(SxTrafficActuationType sxTrafficActuationType)
        {
            return GetTaPrefix(sxTrafficActuationType) + SX_TA_PARAMETER_EXTENSION;
        }

        public static string GetFileNameForVsPlus2Par()
        {
            // Yields "vsplus_2.par", a second VS-Plus parameter name that no enum value produces
            // through GetTaPrefix.
            return SX_VSPX_PREFIX + "_2" + SX_TA_PARAMETER_EXTENSION;
        }

        public static string GetFileNameForTaCod(SxTrafficActuationType sxTrafficActuationType)
        {
            return GetTaPrefix(sxTrafficActuationType) + SX_TA_CODE_EXTENSION;
        }

        /// <summary>
        /// Unknown and any unlisted value fall to the default, so the file builders produce names
        /// such as "undefined_TA.par".
        /// </summary>
        public static string GetTaPrefix(SxTrafficActuationType sxTrafficActuationType)
        {
            switch (sxTrafficActuationType)
            {
                case SxTrafficActuationType.Pdmx: return SX_PDMX_PREFIX;
                case SxTrafficActuationType.Slx: return SX_SL4_SX_PREFIX;
                case SxTrafficActuationType.Vspx: return SX_VSPX_PREFIX;
                case SxTrafficActuationType.Stride: return SX_STRIDE_PREFIX;
                case SxTrafficActuationType.Norra: return SX_NORRA_PREFIX;
                case SxTrafficActuationType.Fesa: return SX_FESA_PREFIX;
                default: return "undefined_TA";
            }
        }

        /// <summary>
        /// Try to get the TA-UserParametersInstance structure file name.
        /// </summary>
        /// <param name="sxTrafficActuationType">the TA</param>
        /// <param name="fileName">the filename if method returns true</param>
        public static bool TryGetTaUserParametersInstanceStructureFileName(SxTrafficActuationType sxTrafficActuationType, out string fileName)
        {
            // The out parameter must be assigned on every path, so it starts as null for the
            // unsupported case.
            fileName = null;

            if (!SupportsTaUserParametersInstance(sxTrafficActuationType))
            {
                return false;
            }

            fileName = GetTaUserParametersInstanceStructureFileName(sxTrafficActuationType);
            return true;
        }

        /// <summary>
        /// Check if the provided file name is the name of a TA-UserParameters-Instance structure definition.
        /// </summary>
        /// <param name="fileNameToCheck">fileName to check.</param>
        public static bool IsTaUserParametersInstanceStructureFileName(string fileNameToCheck)
        {
            // Only the types in the set are tried, and the Try call always succeeds for them. The
            // comparison ignores case, so "PDMXinstance.par" matches.
            return _taTypesWithSupportedParameterInstancesStructure.Any(taType => {

                string taTypeUserParametersInstanceStructureFileName;
                if (!TryGetTaUserParametersInstanceStructureFileName(taType, out taTypeUserParametersInstanceStructureFileName))
                {
                    return false;
                }

                return string.Equals(fileNameToCheck, taTypeUserParametersInstanceStructureFileName, System.StringComparison.OrdinalIgnoreCase);
            });
        }

        private static string GetTaUserParametersInstanceStructureFileName(SxTrafficActuationType sxTrafficActuationType)
        {
            // No separator is inserted, so Pdmx gives "pdmxinstance.par".
            return GetTaPrefix(sxTrafficActuationType) + "instance" + SX_TA_PARAMETER_EXTENSION;
        }
        
        private static bool SupportsTaUserParametersInstance(SxTrafficActuationType sxTrafficActuationType)
        {
            return _taTypesWithSupportedParameterInstancesStructure.Contains(sxTrafficActuationType);
        }
        /// <summary>
        /// Adding a type here both enables its instance-structure name and excludes that name from
        /// IsValidAttachment.
        /// </summary>
        private static readonly HashSet<SxTrafficActuationType> _taTypesWithSupportedParameterInstancesStructure = new HashSet<SxTrafficActuationType>() {
            SxTrafficActuationType.Pdmx
        };
        #endregion
    }
}
