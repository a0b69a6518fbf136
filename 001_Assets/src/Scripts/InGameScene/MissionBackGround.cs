/*
 * Sets the background sprite's texture, loaded through the mission cache or directly from a .psd
 * in the package texture folder. A null texture hides the sprite instead.
 */
using UnityEngine;

public class MissionBackGround : MonoBehaviour
{
	public SimpleSprite image;


	public void SetImage(string filename)
	{
		_change(MissionGlobal.CacheManager.Load<Texture2D>(filename));
	}



	public void SetImageDirect(string filename)
	{
		Texture2D t = Resources.LoadAssetAtPath("Assets/AssetBundle/Package/Textures/MissionBackGround/" + filename + ".psd", typeof(Texture2D)) as Texture2D;

		_change(t);
	}



	private void _change(Texture tex)
	{
		if(tex != null)
		{
			image.renderer.material.mainTexture = tex;
			image.Hide(false);
		}
		else
		{
			image.Hide(true);
		}
	}
}
