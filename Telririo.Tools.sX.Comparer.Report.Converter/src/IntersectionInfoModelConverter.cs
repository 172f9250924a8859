/*
 * Reads intersection details from the root of an XML document into an IntersectionInfo: the
 * editor, the edit date and the version parts come from root attributes, and the name and number
 * come from child elements.
 */
using System;
using System.Xml.Linq;
using Telririo.Tools.sX.Comparer.ReportModel;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
  public class IntersectionInfoModelConverter : IIntersectionInfoModelConverter
  {
    private const string EditorAttribute = "EditorOfIntersection";
    private const string LastEditingDateAttribute = "EditingDateOfIntersection";

    private const string PlanningNumberAttribute = "PlanningNumber";
    private const string ConfigurationNumberAttribute = "ConfigurationNumber";
    private const string BuildNumberAttribute = "BuildNumber";

    private const string IntersectionNameElement = "Name";
    private const string IntersectionNumberElement = "GuiNo";

    public IntersectionInfo Convert(XDocument hlcBase)
    {
      // A missing root, attribute or element, or a value that fails to parse, leaves the default:
      // an empty string, DateTime.MinValue or 0. Dates and numbers are parsed with the current
      // culture.
      var editor = hlcBase.Root?.Attribute(EditorAttribute)?.Value ?? string.Empty;

      DateTime.TryParse(hlcBase.Root?.Attribute(LastEditingDateAttribute)?.Value ?? string.Empty, out DateTime lastEditingDate);

      var intersectionName = hlcBase.Root?.Element(IntersectionNameElement)?.Value ?? string.Empty;
      int.TryParse(hlcBase.Root?.Element(IntersectionNumberElement)?.Value ?? string.Empty, out var intersectionNumber);

      int.TryParse(hlcBase.Root?.Attribute(PlanningNumberAttribute)?.Value ?? string.Empty, out var planningNumber);
      int.TryParse(hlcBase.Root?.Attribute(ConfigurationNumberAttribute)?.Value ?? string.Empty, out var configurationNumber);
      int.TryParse(hlcBase.Root?.Attribute(BuildNumberAttribute)?.Value ?? string.Empty, out var buildNumber);

      // When all three parts are missing the version is 0.0.0; a negative part makes the Version
      // constructor throw ArgumentOutOfRangeException.
      return new IntersectionInfo(intersectionName, intersectionNumber, lastEditingDate, editor, new Version(planningNumber, configurationNumber, buildNumber));
    }
  }
}
