namespace Telririo.Sx.Outputs.Model;

/// <summary>
/// How an output is connected.
/// </summary>
public enum ConnectionType
{
    Local,
    Remote
}

/// <summary>
/// What an output is used for.
/// </summary>
public enum OutputUsageType
{
    User,
    System
}

/// <summary>
/// How the dependencies of an output are joined.
/// </summary>
public enum DependencyOperatorType
{
    And,
    Or
}

/// <summary>
/// A system event an output follows.
/// </summary>
public enum SystemEventType
{
    None
}
