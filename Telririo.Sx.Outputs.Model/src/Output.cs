/*
 * Immutable record holding one output's settings in init-only properties, so changes are made by
 * copying with a with expression.
 */
using System;
using System.Collections.Generic;

namespace Telririo.Sx.Outputs.Model;

public record Output
{
    /// <summary>
    /// The default! only silences nullable warnings; this is still null until an initializer sets
    /// it.
    /// </summary>
    public string ID { get; init; } = default!;

    public string Name { get; init; } = default!;

    public string? ShortName { get; init; }

    public int Nr { get; init; }

    public int GuiNr { get; init; }

    public DateTime ChangeDate { get; init; }

    public string? LastUserWhoChanged { get; init; }

    public DateTime CreationDate { get; init; }

    public string? Description { get; init; }

    public ConnectionType ConnectionType { get; init; } = default!;

    public int ChannelNumber { get; init; }

    public int ModuleAddress { get; init; }

    public bool LowActive { get; init; }

    public OutputUsageType OutputType { get; init; } = OutputUsageType.User;

    public com.telririo.configfwk.datamodel.GerConfigObjectReference? SgRef { get; init; } = default!;

    public int? SignalIndication { get; init; }

    /// <summary>
    /// Set independently of SignalIndication; nothing here ties the flag to that value being null.
    /// </summary>
    public bool SignalIndicationSpecified { get; init; }

    public DependencyOperatorType DependencyOperator { get; init; } = default!;

    /// <summary>
    /// Defaults to an empty list; record equality compares this collection by reference, not by its
    /// contents.
    /// </summary>
    public IReadOnlyCollection<SystemEventType> SystemEvent { get; init; } = new List<SystemEventType>();
}
