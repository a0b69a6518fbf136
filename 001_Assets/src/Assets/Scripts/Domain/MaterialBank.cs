/*
 * Builds one icon material per texture, once, and hands them out by icon number. The list stays
 * null until SetMonsterIconMaterial runs, and a reset allows a rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MaterialBank : MonoBehaviour{
	private List<Material> MonsterIconMaterialInternal;


	public bool IsReady{
		get{
			return (MonsterIconMaterialInternal != null);
		}
	}

	public void SetMonsterIconMaterial(List<Texture2D> textures)
	{
		// A second call is ignored until ResetMonsterIconMaterialInternal clears the list.
		if(MonsterIconMaterialInternal != null) { return; }

		MonsterIconMaterialInternal = new List<Material>();
		Shader shader = Shader.Find("Sprite/Vertex Colored, Fast");
		foreach(var t in textures)
		{
			Material mat = new Material(shader);
			mat.mainTexture = t;
			MonsterIconMaterialInternal.Add(mat);
		}

	}

	public Material GetMonsterIconMaterial(int icon_no) {
		if(MonsterIconMaterialInternal == null)
		{
			Debug.LogError("not found material");
			return null;
		}

		int index = 0;
		// Each block of 361 icon numbers moves to the next material: 361 gives index 0, 362 gives
		// 1, and 800 gives 2.
		while(icon_no > 361)
		{
			index++;
			icon_no -= 361;
		}
		return MonsterIconMaterialInternal[index];
	}

	public void ResetMonsterIconMaterialInternal()
	{
		MonsterIconMaterialInternal = null;
	}
}
