/*
 * Named metadata entry at a given level whose source and target values are set after construction
 * and may stay null.
 */
namespace Telririo.Tools.sX.Comparer.ReportModel.Metadata
{
    public class Property : INode
    {
        public byte Level { get; }

        public string Name { get; }

        public string Source { get; set; }

        public string Target { get; set; }

        public Property(string name, byte level)
        {
            Name = name;
            Level = level;
        }
    }
}
