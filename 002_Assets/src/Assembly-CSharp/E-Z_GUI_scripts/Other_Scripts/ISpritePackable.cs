/// <summary>
/// Interface for objects whose textures can be packed.
/// </summary>
public interface ISpritePackable
{
    /// <summary>
    /// Get the game object to which this script is attached.
    /// </summary>
    UnityEngine.GameObject gameObject { get; }
    /// <summary>
    /// Get/set the animation states.
    /// </summary>
    TextureAnim[] States { get; set; }
    /// <summary>
    /// Gets the anchor of the associated sprite.
    /// </summary>
    SpriteRoot.ANCHOR_METHOD Anchor { get; }
    /// <summary>
    /// Gets/sets the color of the sprite.
    /// </summary>
    UnityEngine.Color Color { get; set; }
    /// <summary>
    /// Whether arbitrary animations are supported.
    /// </summary>
    bool SupportsArbitraryAnimations { get; }
}
