// Stand-in for the office application's data model (com.telririo.configfwk.datamodel): a reference to a configuration object.
namespace com.telririo.configfwk.datamodel
{
    public class GerConfigObjectReference
    {
        public string refId { get; set; }
    }
}
