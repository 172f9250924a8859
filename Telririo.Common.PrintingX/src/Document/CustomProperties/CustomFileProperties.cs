/*
 * Writes named custom document properties into a Word package's custom file properties part. The
 * constructor creates that part with an empty property list if the document has none, then keeps
 * its Properties element. AssignProperties first removes existing properties whose names match
 * incoming ones. It then appends one typed property per entry, each with the next free property id
 * starting at 2, and saves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;

namespace Telririo.Common.PrintingX.Document.CustomProperties
{
    internal class CustomFileProperties : CustomFilePropertiesPart
    {
        private readonly DocumentFormat.OpenXml.CustomProperties.Properties _properties;

        public CustomFileProperties(WordprocessingDocument document)
        {
            PrepareCustomPropertiesSection(document);

            _properties = document.CustomFilePropertiesPart.Properties;
        }

        private void PrepareCustomPropertiesSection(WordprocessingDocument document)
        {
            if (document.CustomFilePropertiesPart == null)
            {
                var part = document.AddCustomFilePropertiesPart();
                part.Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
            }
        }

        public void AssignProperties(IList<CustomProperty> customProperties)
        {
            // Removing matches first means a property is replaced instead of duplicated, and it
            // frees their ids for reuse by the loop below.
            RemoveExistingProperties(customProperties);

            // Ids start at 2 and the search continues from the last assigned id. Example: if the
            // remaining properties hold ids 2 and 3, the first new property gets 4, which is then
            // taken, so the next gets 5.
            var incrementalId = new Int32Value(2);

            foreach (var property in customProperties)
            {
                // A null value is turned into empty text on the caller's CustomProperty object, so
                // the switch below sees type Text.
                if (property.IsEmpty())
                {
                    property.ToDefault();
                }

                var documentProperty = CreateDocumentProperty(property);

                incrementalId = GetNextAvailablePropertyId(incrementalId);
                documentProperty.PropertyId = incrementalId;

                _properties.AppendChild(documentProperty);
            }

            _properties.Save();
        }

        private Int32Value GetNextAvailablePropertyId(Int32Value pid)
        {
            // Each check scans all current CustomDocumentProperty children, including ones
            // appended earlier in this loop, so each new id is unique among them.
            while (_properties.ChildElements.OfType<CustomDocumentProperty>().Any(i => i.PropertyId == pid))
                pid++;

            return pid;
        }

        private void RemoveExistingProperties(IList<CustomProperty> customProperties)
        {
            // Names are compared with ==, which is exact and case-sensitive. ToList collects the
            // matches before any removal, so the child list is not changed while it is being
            // enumerated.
            var existingCustomProperties =
                _properties.OfType<CustomDocumentProperty>()
                    .Where(existingProp => customProperties.Any(p => p.Name == existingProp.Name.Value))
                    .ToList();

            foreach (var existingCustomProperty in existingCustomProperties)
            {
                existingCustomProperty.Remove();
            }
        }

        private static CustomDocumentProperty CreateDocumentProperty(CustomProperty property)
        {
            var documentCustomProperty = new CustomDocumentProperty();

            // Each typed case sets a value only when the runtime type of Value matches; otherwise
            // the property is created without one.
            switch (property.Type)
            {
                case CustomPropertyType.DateTime:
                    if (property.Value is DateTime)
                        documentCustomProperty.VTFileTime = new VTFileTime(string.Format("{0:s}Z", Convert.ToDateTime(property.Value).ToUniversalTime()));
                    break;
                case CustomPropertyType.NumberInteger:
                    if (property.Value is int)
                        documentCustomProperty.VTInt32 = new VTInt32(property.Value.ToString());
                    break;
                case CustomPropertyType.NumberDouble:
                    if (property.Value is double)
                        documentCustomProperty.VTFloat = new VTFloat(((double)property.Value).ToString(CultureInfo.InvariantCulture));
                    break;
                case CustomPropertyType.Text:
                    documentCustomProperty.VTLPWSTR = new VTLPWSTR(property.Value.ToString());
                    break;
                case CustomPropertyType.YesNo:
                    if (property.Value is bool)
                        documentCustomProperty.VTBool = new VTBool(Convert.ToBoolean(property.Value).ToString().ToLower());
                    break;
                default:
                    // Reached only for values outside the five named CustomPropertyType members.
                    throw new InvalidDataException("propertyValue");
            }

            documentCustomProperty.FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
            documentCustomProperty.Name = property.Name;

            return documentCustomProperty;
        }
    }
}
