/*
 * Classifies a SIP file into a SipType from its extension and the names of its XML root and first
 * child. The constructor logs the file name and clears ContainsTemplate. ReadFile parses the raw
 * bytes through EncryptedXmlInformation and lowercases the extension. It then stores the result of
 * GetSipType in a fresh SipInformation. GetSipType tests its rules in a fixed order, so earlier
 * rules win: empty extension, missing root, root-name patterns, supply-list children of a datei
 * root, and finally the first child name.
 */
using System;
using System.IO;
using Telririo.Common.Logging;
using Telririo.Framework.Files;
using Telririo.Shared.Files.Exceptions;
using Telririo.Shared.Files.Types.XmlFiles;

namespace Telririo.Shared.Files.Types.SipFiles
{
    public enum SipType
    {
        KnotenOtec,
        MotionMvt,
        KnotenSipMv20,
        SupplyXml,
        KnotenControl,
        KnotenSipV20,
        NetzSip,
        Projectmanagment,
        Unknown
    }
    
    public class SipMetaFile: TelririoBaseFile
    {
        /// <summary>
        /// Replaced on every ReadFile call; only its Type is assigned here.
        /// </summary>
        internal SipInformation _sipInformation;

        public SipMetaFile(InMemoryFile inMemoryFile)
            : base(inMemoryFile)
        {
            _log.InfoFormat("Open file as sip file {0}", inMemoryFile.FileName);
            ContainsTemplate = false;

        }

        protected override void ReadFile()
        {
            _sipInformation = new SipInformation();
            var xmlInfos = new EncryptedXmlInformation();
            xmlInfos.ExtractFromXml(InMemoryFile.Data);
                       
            var extension = Path.GetExtension(InMemoryFile.FileName)?.ToLower();
            _sipInformation.Type = GetSipType(extension, xmlInfos);
        }

        private SipType GetSipType(string extension, XmlInformation xmlInformation)
        {
            // Path.GetExtension gives an empty string for a name without an extension, so such
            // files become Projectmanagment before the XML is consulted. A null extension does not
            // match and goes on to the later rules.
            if (extension == "")
                return SipType.Projectmanagment;

            var rootName = xmlInformation.RootName;
            if (rootName == null)
                return SipType.Unknown;

            // Substring test on the lowercased root name, so any root containing oivd in any
            // letter case counts as KnotenOtec.
            if (xmlInformation.RootName.ToLower().Contains("oivd"))
            {
                return SipType.KnotenOtec;
            }

            if (xmlInformation.RootName.ToLower()== "motion_projekt")
            {
                return SipType.MotionMvt;
            }

            // The same type is also reached through a planungsknoten first child in the switch
            // below.
            if (xmlInformation.RootName.ToLower() == "planungsknoten")
            {
                return SipType.KnotenSipMv20;
            }
            
            if (xmlInformation.RootName.ToLower() == "datei")
            {
                // These child names are compared case-sensitively, unlike the lowercased switch. A
                // datei root with any other child falls through to the switch.
                if (xmlInformation.FirstChildName.Equals("befaListe") || xmlInformation.FirstChildName.Equals("herstellerListe") || xmlInformation.FirstChildName.Equals("messwertErfassung") || 
                    xmlInformation.FirstChildName.Equals("sondermeldungsListe") || xmlInformation.FirstChildName.Equals("textschnittstellenKonfigurationsListe") || xmlInformation.FirstChildName.Equals("vsrListe") || xmlInformation.FirstChildName.Equals("wartungsteamListe"))
               {
                    return SipType.SupplyXml;
                }
            }

            // Only the first child name decides here; the root name has already been ruled out
            // above.
            switch (xmlInformation.FirstChildName.ToLower())
            {
                case "feldgeraet":
                {
                    // A feldgeraet child yields KnotenControl for a .xml extension and
                    // KnotenSipV20 for any other, for example .sip.
                    return extension == ".xml" ? SipType.KnotenControl:SipType.KnotenSipV20;
                }
                case "planungsknoten":
                {
                    return SipType.KnotenSipMv20;
                }
                case "planungsstrecke":
                {
                    return SipType.NetzSip;
                }
                default:
                {
                    return SipType.Unknown;
                }
            }
        }
    }
}
