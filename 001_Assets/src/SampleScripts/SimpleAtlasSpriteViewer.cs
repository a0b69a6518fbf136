/*
 * Browses the entries of the texture atlas data table on one sprite. Start builds the table,
 * copies its keys into a list and draws the entry at atlasIndex; Next and Prev step through that
 * list with wrap-around. Drawing picks the material whose main texture matches the entry's file,
 * applies the entry's pixel rectangle to the sprite and writes a summary to the label.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class SimpleAtlasSpriteViewer : MonoBehaviour {
    
    public SimpleAtlasSprite atlasSprite;
    public SpriteText atlasText;
    public int atlasIndex = 0;
    public Material[] atlasMaterial;
    
    private List<string> atlasNames;

	private void Start () {
		// The table must exist before Data is enumerated below.
		DataTextureAtlasTable.CreateTable ();
        
        atlasNames = new List<string>();
        foreach (KeyValuePair<string, DataTextureAtlasRow> pair in DataTextureAtlasTable.Data) {
            atlasNames.Add(pair.Key);
        }
		
		DrawTexture (atlasIndex);
	}

	private void Update () {

	}

	private void OnButton () {
        Next ();
	}
    
    private void Next () {
        atlasIndex++;
        // With 3 names, index 2 becomes 3 and wraps to 0; Prev mirrors this, 0 going to -1 and
        // then 2.
        if (atlasIndex > atlasNames.Count - 1) {
            atlasIndex = 0;
        }
        DrawTexture (atlasIndex);
    }
    
    private void Prev () {
        atlasIndex--;
        if (atlasIndex < 0 ) {
            atlasIndex = atlasNames.Count - 1;
        }
        DrawTexture (atlasIndex);
    }
    
    private void DrawTexture(int index) {
        
        string key = atlasNames[index];
        DataTextureAtlasRow data = DataTextureAtlasTable.Data[key];
        
        // Compared without folder or extension, so "ui/icons.png" matches a texture named "icons".
        string textureName = Path.GetFileNameWithoutExtension(data.texture_name);
        
        Material material = null;
        foreach (Material matetial_ in atlasMaterial) {
            if ( matetial_.mainTexture.name.Equals (textureName) ) {
                material = matetial_;
                break;
            }
        }
        // With no matching material the sprite and label keep showing the previous entry.
        if (material == null) {
            Debug.LogError("not found material : " + textureName);
            return ;
        }
        
        // material
        atlasSprite.SetMaterial( material );
        // size
		atlasSprite.SetSize( data.pixel_dimensions_x, data.pixel_dimensions_y );
        // lowerLeft
		atlasSprite.SetLowerLeftPixel( new Vector2(data.lower_left_pixel_x,data.lower_left_pixel_y) );
        // uvhome
        atlasSprite.SetPixelDimensions( new Vector2(data.pixel_dimensions_x,data.pixel_dimensions_y) );
        // uvs
        atlasSprite.UpdateUVs();
        
        string text = string.Format("<SimpleAtlasSpriteViewer>\n");
        text += string.Format("name : {0}\n", data.texture_name);
        text += string.Format("key  : {0}\n", key);
        text += string.Format("size : ({0},{1})", data.pixel_dimensions_x, data.pixel_dimensions_y);
        
        atlasText.Text = text;
    }

}
