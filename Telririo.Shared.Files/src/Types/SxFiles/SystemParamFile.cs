/*
 * Wraps the bytes of a system parameter XML file. ReadSystemXml extracts the IC and CC numbers and
 * derives communication and control type into SystemParams. UpdateSystemXml rewrites those numbers
 * and the hostname in the held bytes, and Save returns the current bytes. Element lookups search
 * all descendants of the root, so matching elements are found at any depth, not only under
 * CenterCommunication.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Telririo.Common.ExceptionHandling;

namespace Telririo.Shared.Files.Types.SxFiles
{
    public class SystemParamFile
    {
        private const string CENTER_COMMUNICATION = "CenterCommunication";
        private const string CANTO = "CANTO";
        private const string OCIT = "OCIT";
        private const string CC_NO = "CCNo";
        private const string IC_NO = "ICNo";
        private const string HOST_NAME = "Hostname";

        /// <summary>
        /// Prefix for the hostname written by WriteParams: IC number 42 gives "fg42".
        /// </summary>
        private const string FG = "fg";

        /// <summary>
        /// Replaced by UpdateSystemXml, so Save returns the latest update.
        /// </summary>
        private byte[] _sysParamData;
        private SystemParamFile(byte[] data)
        {
            _sysParamData = data;
        }

        public static SystemParamFile Open(byte[] data)
        {
            // Null or empty data throws ArgumentException.
            if (null == data || data.Length == 0)
            {
                throw new ArgumentException("no data provided", "data");
            }

            return new SystemParamFile(data);
        }

        /// <summary>
        /// Any failure, parse errors included, becomes a TelririoException that carries only the
        /// message; the original type and stack trace are lost.
        /// </summary>
        public SystemParams TryReadSystemXml()
        {
            try
            {
                return ReadSystemXml();
            }
            catch (Exception e)
            {
                throw new TelririoException(e.Message);
            }
        }

        public SystemParams ReadSystemXml()
        {
            XDocument xmlDocument = XDocument.Load(new MemoryStream(_sysParamData));
            return ReadParams(xmlDocument);
        }

        /// <summary>
        /// Without a CenterCommunication element, the result keeps default values: FNr and ZNr 0
        /// and the enums at their zero members.
        /// </summary>
        private SystemParams ReadParams(XDocument doc)
        {
            XElement root = doc.Root;

            var systemParams = new SystemParams();

            XElement centerCommunicationEl = GetChildFirst(CENTER_COMMUNICATION, root);
            if (centerCommunicationEl == null)
            {
                return systemParams;
            }

            ReadZNr(root, systemParams);
            ReadFNr(root, systemParams);

            ReadUebertragungsTyp(systemParams, root);

            ReadSteuerprinzip(systemParams);

            return systemParams;
        }

        /// <summary>
        /// An empty or non-numeric CCNo leaves ZNr at 0. A literal -1 is also dropped, because
        /// IntParse uses -1 to mean unparseable.
        /// </summary>
        private void ReadZNr(XElement root, SystemParams sysParams)
        {
            XElement znrEl = GetChildFirst(CC_NO, root);
            if (znrEl != null)
            {
                int znr = IntParse(znrEl.Value);
                if (znr != -1)
                {
                    sysParams.ZNr = znr;
                }
            }
        }

        private void ReadFNr(XElement root, SystemParams sysParams)
        {
            XElement fnrEl = GetChildFirst(IC_NO, root);
            if (fnrEl != null)
            {
                int fnr = IntParse(fnrEl.Value);
                if (fnr != -1)
                {
                    sysParams.FNr = fnr;
                }
            }
        }

        private void ReadUebertragungsTyp(SystemParams sysParams, XElement root)
        {
            sysParams.CommunicationType = MapAnschlussart(root);
        }

        private void ReadSteuerprinzip(SystemParams sysParams)
        {
            sysParams.ControlType = MapSteuerprinzip(sysParams.CommunicationType);
        }

        private XElement ReadHostname(XElement root)
        {
            return GetChildFirst(HOST_NAME, root);
        }

        /// <summary>
        /// CANTO wins when both elements exist; with neither, the result is NoCentral.
        /// </summary>
        private CommunicationType MapAnschlussart(XElement root)
        {
            XElement cantoEl = GetChildFirst(CANTO, root);
            XElement ocitEl = GetChildFirst(OCIT, root);
            if (cantoEl != null)
            {
                return CommunicationType.Canto;
            }

            if (ocitEl != null)
            {
                return CommunicationType.Ocit;
            }

            return CommunicationType.NoCentral;
        }

        /// <summary>
        /// Canto and Ocit map to System; NoCentral maps to IsolatedIntersection.
        /// </summary>
        private ControlType MapSteuerprinzip(CommunicationType uebertragungstyp)
        {
            if (uebertragungstyp == CommunicationType.Canto || uebertragungstyp == CommunicationType.Ocit)
            {
                return ControlType.System;
            }

            return ControlType.IsolatedIntersection;
        }

        /// <summary>
        /// Parses the current bytes, edits them and stores the re-serialized document. This happens
        /// even when WriteParams changes nothing.
        /// </summary>
        public void UpdateSystemXml(int nr, int? znr)
        {
            XDocument xmlDocument = XDocument.Load(new MemoryStream(_sysParamData));
            WriteParams(nr, znr, xmlDocument.Root);

            var stream = new MemoryStream();
            xmlDocument.Save(stream);

            _sysParamData = stream.ToArray();
        }

        private void WriteParams(int nr, int? znr, XElement root)
        {
            XElement centerCommunicationEl = GetChildFirst(CENTER_COMMUNICATION, root);
            if (centerCommunicationEl == null)
            {
                return;
            }

            XElement znrEl = GetChildFirst(CC_NO, root);
            XElement fnrEl = GetChildFirst(IC_NO, root);

            if (fnrEl != null)
            {
                fnrEl.Value = nr.ToString(CultureInfo.InvariantCulture);
            }

            if (znrEl != null)
            {
                // A null znr writes an empty string, since a nullable int without a value prints
                // as empty.
                znrEl.Value = znr.ToString();
            }

            XElement hostname = ReadHostname(root);
            if (hostname != null && fnrEl != null)
            {
                // Uses the value just written, so nr 42 gives the hostname "fg42". The hostname is
                // left alone when there is no ICNo element.
                hostname.Value = FG + fnrEl.Value;
            }
        }

        /// <summary>
        /// Returns the first matching descendant in document order, or null.
        /// </summary>
        protected XElement GetChildFirst(string tagname, XElement element)
        {
            if (tagname == null)
            {
                tagname = "";
            }

            return element.Descendants(tagname).FirstOrDefault();
        }

        /// <summary>
        /// "12" gives 12; null, empty or non-numeric text gives -1.
        /// </summary>
        protected int IntParse(string value)
        {
            const int GIVEN_INT_NOT_PARSEABLE = -1;

            int result = GIVEN_INT_NOT_PARSEABLE;

            if (string.IsNullOrEmpty(value))
            {
                return result;
            }

            if (!int.TryParse(value, out result))
            {
                result = GIVEN_INT_NOT_PARSEABLE;
            }

            return result;
        }

        public byte[] Save()
        {
            return _sysParamData;
        }
    }
}
