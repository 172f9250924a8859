namespace Telririo.Tools.sX.Comparer.Comparison.Result.Api;

/// <summary>
/// The kinds of XML difference; each member is named as its counterpart in XMLUnit, which the
/// comparison maps by name.
/// </summary>
public enum ComparisonType
{
    XML_VERSION,
    XML_STANDALONE,
    XML_ENCODING,
    HAS_DOCTYPE_DECLARATION,
    DOCTYPE_NAME,
    DOCTYPE_PUBLIC_ID,
    DOCTYPE_SYSTEM_ID,
    SCHEMA_LOCATION,
    NO_NAMESPACE_SCHEMA_LOCATION,
    NODE_TYPE,
    NAMESPACE_PREFIX,
    NAMESPACE_URI,
    TEXT_VALUE,
    PROCESSING_INSTRUCTION_TARGET,
    PROCESSING_INSTRUCTION_DATA,
    ELEMENT_TAG_NAME,
    ATTR_VALUE_EXPLICITLY_SPECIFIED,
    ELEMENT_NUM_ATTRIBUTES,
    ATTR_VALUE,
    CHILD_NODELIST_LENGTH,
    CHILD_NODELIST_SEQUENCE,
    CHILD_LOOKUP,
    ATTR_NAME_LOOKUP
}
