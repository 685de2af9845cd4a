using System;

/// <summary>
/// Serializable base of the data rows kept in collections.
/// </summary>
[Serializable]
public class PersistentDataEntry {
}
