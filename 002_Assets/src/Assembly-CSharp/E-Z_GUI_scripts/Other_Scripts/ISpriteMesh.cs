/// <summary>
/// Interface for the mesh that displays a sprite.
/// </summary>
public interface ISpriteMesh
{
    /// <summary>
    /// The SpriteRoot script to which this mesh interface is attached.
    /// </summary>
    SpriteRoot sprite { get; set; }
    /// <summary>
    /// The mesh's texture.
    /// </summary>
    UnityEngine.Texture texture { get; }
    /// <summary>
    /// The mesh's material.
    /// </summary>
    UnityEngine.Material material { get; }
    /// <summary>
    /// The vertices of the mesh.
    /// </summary>
    UnityEngine.Vector3[] vertices { get; }
    /// <summary>
    /// The UV coordinates of the mesh.
    /// </summary>
    UnityEngine.Vector2[] uvs { get; }
    /// <summary>
    /// The secondary UV coordinates of the mesh.
    /// </summary>
    UnityEngine.Vector2[] uvs2 { get; }
    /// <summary>
    /// Whether the secondary UV coordinates are used.
    /// </summary>
    bool UseUV2 { get; set; }
    /// <summary>
    /// Initialize the mesh.
    /// </summary>
    void Init();
    /// <summary>
    /// Update the vertices.
    /// </summary>
    void UpdateVerts();
    /// <summary>
    /// Update the UV coordinates.
    /// </summary>
    void UpdateUVs();
    /// <summary>
    /// Update the color of the mesh.
    /// </summary>
    /// <param name="color">The color to set.</param>
    void UpdateColors( UnityEngine.Color color );
    /// <summary>
    /// Hide the sprite mesh.
    /// </summary>
    void Hide( bool tf );
    /// <summary>
    /// Get the hidden state of the sprite object.
    /// </summary>
    bool IsHidden();
}
