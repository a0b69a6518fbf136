/*
 * Sprite whose states are atlas entry names. Each name is looked up in DataTextureAtlasTable.Data
 * to get a lower-left pixel and pixel dimensions within the texture. Awake applies defaultState
 * before base.Awake runs. SetState later calls Setup again with the same width and height, so only
 * the atlas rectangle changes.
 */
using UnityEngine;
using System;

public class SimpleAtlasSprite : SimpleSprite {

#region フィールド
	// 使用する textureの列挙
	[Serializable]
	public class TextureAtlas {
		public string name;
	}

	public int defaultState;
	public TextureAtlas[] states;
#endregion フィールド

	//------------------------------------------------
	// implementation
	//------------------------------------------------
	// Use this for initialization
	protected override void Awake () {
		// An out-of-range defaultState skips the lookup, leaving lowerLeftPixel and
		// pixelDimensions at their serialized values.
		if (defaultState >= 0 && defaultState < states.Length) {
			TextureAtlas state = states[defaultState];
			// The table is created lazily here. SetState makes no such check, so it relies on the
			// table already existing, which this Awake ensures.
			if (DataTextureAtlasTable.Data == null) {
				DataTextureAtlasTable.CreateTable();
			}
			if (DataTextureAtlasTable.Data.ContainsKey(state.name)) {
				DataTextureAtlasRow	d = DataTextureAtlasTable.Data[state.name];
				lowerLeftPixel = new Vector2(d.lower_left_pixel_x, d.lower_left_pixel_y);
				pixelDimensions = new Vector2(d.pixel_dimensions_x, d.pixel_dimensions_y);
			} else {
				Debug.LogError("not found textureatlas info : " + state.name);
			}
		}
		// Runs after the fields are set, so any use of them in the base Awake sees the chosen
		// rectangle.
		base.Awake();
	}
	//------------------------------------------------
	// implementation
	//------------------------------------------------
	public override void SetState(int index) {
		// Indexes outside the states array are ignored without any log.
		if (index >= 0 && index < states.Length) {
			TextureAtlas state = states[index];
			if (DataTextureAtlasTable.Data.ContainsKey(state.name)) {
				DataTextureAtlasRow d = DataTextureAtlasTable.Data[state.name];
				// Passes the current width and height unchanged, so only the atlas coordinates are
				// replaced.
				Setup( width, height, new Vector2(d.lower_left_pixel_x, d.lower_left_pixel_y), new Vector2(d.pixel_dimensions_x, d.pixel_dimensions_y));
			} else {
				Debug.LogError("not found textureatlas info : " + state.name);
			}
		}
	}
}
