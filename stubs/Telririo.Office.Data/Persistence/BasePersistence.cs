// Stand-in for the office application's persistence base (Telririo.Office.Data.BasePersistence): kinds, errors and
// events of a persistence layer.
using System;

namespace Telririo.Office.Data.BasePersistence
{
    public enum PersistenceType
    {
        FilePersistence
    }

    public class PersistenceException : Exception
    {
        public PersistenceException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The persistence of an office workspace.
    /// </summary>
    public interface IScalaPersistence : IDisposable
    {
        string GetSemanticMigrationVersion();
        void SetSemanticMigrationVersion(string newVersion);
    }
}

namespace Telririo.Office.Data.BasePersistence.Events
{
    public class ElementUpdateEvent
    {
        public DateTime ChangeDate { get; set; }
        public string ConfigId { get; set; }
        public string Name { get; set; }
        public string TypeName { get; set; }
    }

    public class SingleTransactionEvent
    {
        public string ClientId { get; set; }
        public DateTime CommitTimeStamp { get; set; }
        public ElementUpdateEvent[] UpdatedElements { get; set; }
    }

    public class PersistenceLayerEvent
    {
        public enum EventType
        {
            UpdateExternally
        }

        public PersistenceLayerEvent(EventType type, SingleTransactionEvent[] transactions)
        {
            Type = type;
            Transactions = transactions;
        }

        public EventType Type { get; }
        public SingleTransactionEvent[] Transactions { get; }
    }
}
