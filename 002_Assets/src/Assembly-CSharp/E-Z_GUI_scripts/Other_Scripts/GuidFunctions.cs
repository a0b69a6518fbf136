/// <summary>
/// Signature for a function that retrieves a GUID from a path.
/// </summary>
public delegate string GUIDFromPathDelegate( string guid );
/// <summary>
/// Signature for a function that returns the path to an asset, given the asset.
/// </summary>
public delegate string GetAssetPathDelegate( UnityEngine.Object asset );
