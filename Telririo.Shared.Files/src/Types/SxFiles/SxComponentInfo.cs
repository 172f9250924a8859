/*
 * Builds the list of components for a device from two XML blobs: a base configuration carrying
 * IsAdvanced, ModelVersion, Ext and Int, and an optional list of Component elements. Read parses
 * the listed components, then swaps a base component that does not fit the model version for the
 * one GetBaseComponent gives for that version. When no components remain, it derives them from the
 * Int value through the variant helpers and appends the base component.
 * HasBaseComponentVersionBiggerOrEqualThan then answers version questions against the base
 * component in the resulting list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Telririo.Shared.Xml;

namespace Telririo.Shared.Files.Types.SxFiles
{
   public class SxComponentInfo
   {
      /// <summary>
      /// Read fills this list directly, and the setter copies its input with ToList, so later
      /// changes to the caller's sequence are not reflected here.
      /// </summary>
      private List<Component> _components;

      /// <summary>
      /// Int values that the variant helpers compare against to pick which components to yield.
      /// </summary>
      private const string PDMX = "PDMX_22";
      private const string SL4SX = "SL_24";
      private const string VSPX = "VSPLUS_23";
      private const string SLX = "SLC_20";

      public IReadOnlyList<Component> Components
      {
         get => _components;
         set => _components = value.ToList();
      }

      public static SxComponentInfo Read(byte[] hlcBaseData, byte[] componentsData)
      {
         var baseConfiguration = new XmlNode(new MemoryStream(hlcBaseData));
         bool isAdvanced = baseConfiguration.ParseNode<bool>("IsAdvanced");
         int modelVersion = baseConfiguration.ParseNode<int>("ModelVersion");

         var result = new SxComponentInfo();
         result._components = ParseComponents(componentsData).ToList();

         //check baseComponent is consistent with modelversion thus create base component based on model version if not
         var baseComponent = FindBaseComponent(result);
         // The check runs only when a base component was found, so a list without one is left as
         // it is.
         if (baseComponent != null && !IsBaseComponentCompatibleWithModelVersion(baseComponent, modelVersion))
         {
            result._components.Remove(baseComponent);
            // GetBaseComponent can yield nothing, for example for versions 12 to 15 when not
            // advanced. In that case the list may end with no base component, or even become
            // empty, which then sends it into the derivation below.
            result._components.AddRange(GetBaseComponent(modelVersion, isAdvanced));
         }

         if (modelVersion == -1)
         {
            return result;
         }

         // An Ext value that IsNullOrUnknown rejects leaves externalTa null, and the helpers then
         // yield no external component.
         string ext = baseConfiguration.ParseNode<string>("Ext");
         string externalTa = null;
         if (!baseConfiguration.IsNullOrUnknown(ext))
         {
            externalTa = ext;
         }

         // Derivation happens only when nothing was parsed, which includes null or empty
         // componentsData.
         if (result.Components.Count == 0)
         {
            // Versions outside 9 and 11 to 15 add no variant components, and GetBaseComponent
            // yields nothing for them either.
            switch (modelVersion)
            {
               case 9:
                  result._components.AddRange(GetComponentsForVariantV2(baseConfiguration, externalTa));
                  break;
               case 11:
                  result._components.AddRange(GetComponentsForVariantV3(baseConfiguration, externalTa));
                  break;
               case 12:
               case 13:
               case 14:
               case 15:
                  result._components.AddRange(GetComponentsForVariantV31(baseConfiguration, externalTa, isAdvanced));
                  break;
            }
            // Example: model version 11 with IsAdvanced false and Int SLC_20 gives SlxV3 followed
            // by SxSmartV3.
            result._components.AddRange(GetBaseComponent(modelVersion, isAdvanced));
         }

         return result;
      }

      private static Component FindBaseComponent(SxComponentInfo sXComponentInfo)
      {
         return sXComponentInfo._components.Where(IsBaseComponent).FirstOrDefault();
      }

      public bool HasBaseComponentVersionBiggerOrEqualThan(int majorVersion, int version, int subVersion)
      {
         var baseComponent = FindBaseComponent(this);

         // Compares against the first base component in the list, as chosen by FindBaseComponent.
         return baseComponent.IsSxAdvancedControllerBiggerOrEqual(majorVersion, version, subVersion);
      }

      private static bool IsBaseComponentCompatibleWithModelVersion(Component baseComponent, int modelVersion)
      {
         // Looks up the components allowed for this model version and matches them using
         // Component.Equals.
         return Component.ModelVersionCompatibilityMap[modelVersion].Any(c => c.Equals(baseComponent));
      }

      /// <summary>
      /// Version 9 ignores isAdvanced, and version 11 is the only one with a non-advanced base.
      /// </summary>
      private static IEnumerable<Component> GetBaseComponent(int modelVersion, bool isAdvanced)
      {
         switch (modelVersion)
         {
            case 9:
               yield return Component.SxSmartV2;
               break;
            case 11:
               if (isAdvanced)
                  yield return Component.SxAdvancedV3;
               else
                  yield return Component.SxSmartV3;
               break;
            case 12:
               if (isAdvanced)
                  yield return Component.SxAdvancedV31;
               break;
            case 13:
               if (isAdvanced)
                  yield return Component.SxAdvancedV33;
               break;
            case 14:
               if (isAdvanced)
                  yield return Component.SxAdvancedV34;
               break;
            case 15:
               if (isAdvanced)
                  yield return Component.SxAdvancedV35;
               break;
         }
      }

      private static bool IsBaseComponent(Component component)
      {
         // Matching is by Name only, so a listed component counts as base whatever its version
         // fields hold. V32 and V36 are recognised here even though GetBaseComponent never yields
         // them.
         return component.Name == Component.SxAdvancedV3.Name
                || component.Name == Component.SxAdvancedV31.Name
                || component.Name == Component.SxAdvancedV32.Name
                || component.Name == Component.SxAdvancedV33.Name
                || component.Name == Component.SxAdvancedV34.Name
                || component.Name == Component.SxAdvancedV35.Name
                || component.Name == Component.SxAdvancedV36.Name
                || component.Name == Component.SxSmartV2.Name
                || component.Name == Component.SxSmartV3.Name;
      }

      private static IEnumerable<Component> ParseComponents(byte[] componentsData)
      {
         if (componentsData == null || componentsData.Length == 0)
         {
            return Enumerable.Empty<Component>();
         }

         XElement root = XElement.Load(new MemoryStream(componentsData));
         // Only direct child elements named Component are read. The selection is lazy and is
         // materialised by ToList in Read.
         return root.Elements("Component").Select(ParseComponent);
      }

      private static Component ParseComponent(XElement componentElement)
      {
         // A missing Name or Version element passes null for the affected arguments.
         XElement version = componentElement.Element("Version");
         return new Component(componentElement.Element("Name")?.Value,
            version?.Element("MajorVersion")?.Value,
            version?.Element("Version")?.Value,
            version?.Element("SubVersion")?.Value);
      }

      private static IEnumerable<Component> GetComponentsForVariantV2(XmlNode xmlNode, string externalTa)
      {
         // An unknown Int falls back to the external component when there is one. SLC_20 gives
         // SlxV2, and any other value yields nothing.
         string nodevalue = xmlNode.ParseNode("Int");

         if (xmlNode.IsNullOrUnknown(nodevalue))
         {
            if (!string.IsNullOrEmpty(externalTa))
               yield return Component.CreateExternalTa(externalTa);
         }
         else if (nodevalue == SLX)
         {
            yield return Component.SlxV2;
         }
      }

      private static IEnumerable<Component> GetComponentsForVariantV3(XmlNode xmlNode, string externalTa)
      {
         string nodeInt = xmlNode.ParseNode("Int");

         if (xmlNode.IsNullOrUnknown(nodeInt))
         {
            if (!string.IsNullOrEmpty(externalTa))
               yield return Component.CreateExternalTa(externalTa);
         }
         else
         {
            // Both checks test the same value, so at most one of the two branches produces output.
            if (nodeInt == SLX)
               yield return Component.SlxV3;
            if (nodeInt == PDMX)
            {
               yield return Component.PdmxV33;
               yield return Component.KernxV33;
               yield return Component.TaParametersInstanzV32;
               yield return Component.TaParametersGlobalV32;
            }
         }
      }

      private static IEnumerable<Component> GetComponentsForVariantV31(XmlNode xmlNode, string externalTa, bool isAdvanced)
      {
         // Non-advanced configurations get no variant components at all.
         if (!isAdvanced)
            yield break;

         string nodeInt = xmlNode.ParseNode("Int");
         if (xmlNode.IsNullOrUnknown(nodeInt))
         {
            if (!string.IsNullOrEmpty(externalTa))
               yield return Component.CreateExternalTa(externalTa);
         }
         else
         {
            if (nodeInt == PDMX)
            {
               yield return Component.PdmxV33;
               // PDMX in these versions pairs PdmxV33 with KernxV34, whereas the V3 helper yields
               // KernxV33.
               yield return Component.KernxV34;
               yield return Component.TaParametersInstanzV32;
               yield return Component.TaParametersGlobalV32;
            }

            if (nodeInt == SL4SX)
            {
               yield return Component.Sl4SxV34;
               yield return Component.KernxV34;
            }

            // Each known Int value yields its own component followed by KernxV34, and values that
            // match none of the checks yield nothing.
            if (nodeInt == VSPX)
            {
               yield return Component.VspxV34;
               yield return Component.KernxV34;
            }
         }
      }
   }
}
