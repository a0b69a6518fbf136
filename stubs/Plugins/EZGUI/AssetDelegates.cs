// Stands in for the two delegates of EZGUI's GuidFunctions that the game's copy (002_Assets/.../GuidFunctions.cs)
// does not hold; ISpriteAggregator.Aggregate names them. Editor-time signatures only: nothing in the game calls them.

/// <summary>Returns the asset path of a GUID.</summary>
public delegate string PathFromGUIDDelegate(string guid);

/// <summary>Loads the asset at a path.</summary>
public delegate UnityEngine.Object LoadAssetDelegate(string path, System.Type type);
