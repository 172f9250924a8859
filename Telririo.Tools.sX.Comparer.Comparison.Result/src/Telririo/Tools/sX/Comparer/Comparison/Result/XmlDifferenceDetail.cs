using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Telririo.Tools.sX.Comparer.Comparison.Result;

/// <inheritdoc/>
public record XmlDifferenceDetail(XmlNode Target, string XPath, object Value) : IXmlDifferenceDetail;
