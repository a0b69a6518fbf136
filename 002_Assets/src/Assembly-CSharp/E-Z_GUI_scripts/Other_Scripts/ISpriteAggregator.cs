/// <summary>
/// Interface that describes what it means to be a sprite aggregator.
/// </summary>
public interface ISpriteAggregator
{
    /// <summary>
    /// Aggregates the textures and frames of the sprite.
    /// </summary>
    /// <param name="guid2Path">A function that maps GUIDs to their asset paths.</param>
    /// <param name="load">A delegate that loads an asset.</param>
    /// <param name="path2Guid">A function that maps a file path to a GUID.</param>
    void Aggregate( PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid );
    /// <summary>
    /// The source textures that are sampled by this aggregator.
    /// </summary>
    UnityEngine.Texture2D[] SourceTextures { get; }
    /// <summary>
    /// All of the sprite frames of this aggregator.
    /// </summary>
    CSpriteFrame[] SpriteFrames { get; }
    /// <summary>
    /// Returns the material to be used for the packed texture.
    /// </summary>
    /// <param name="errString">A string describing an error, if any.</param>
    /// <returns>The packed material.</returns>
    UnityEngine.Material GetPackedMaterial( out string errString );
    /// <summary>
    /// The default frame.
    /// </summary>
    CSpriteFrame DefaultFrame { get; }
    /// <summary>
    /// Set the UV coordinates.
    /// </summary>
    /// <param name="uvs">The UV coordinates to set.</param>
    void SetUVs( UnityEngine.Rect uvs );
    /// <summary>
    /// The game object of the aggregator.
    /// </summary>
    UnityEngine.GameObject gameObject { get; }
    /// <summary>
    /// Whether the images must not be trimmed.
    /// </summary>
    bool DoNotTrimImages { get; }
}
/// <summary>
/// Interface for an animatable sprite object kept in a linked list.
/// </summary>
public interface ISpriteAnimatable
{
    /// <summary>
    /// Step the animation.
    /// </summary>
    /// <param name="time">The elapsed time.</param>
    /// <returns>The result of the step.</returns>
    bool StepAnim( float time );
    /// <summary>
    /// The previous animatable object in the list.
    /// </summary>
    ISpriteAnimatable prev { get; set; }
    /// <summary>
    /// The next animatable object in the list.
    /// </summary>
    ISpriteAnimatable next { get; set; }
}
