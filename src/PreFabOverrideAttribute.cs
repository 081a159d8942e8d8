using System;

/// <summary>
/// Marks a field that each placed prefab sets for itself.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class PreFabOverrideAttribute : Attribute {
}
