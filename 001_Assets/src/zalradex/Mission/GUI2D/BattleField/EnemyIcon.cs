/*
 * Enemy portrait sprite on the battle field. SetupImages loads a texture through the cache
 * manager, sizes the sprite to it and offsets it by half its height. It also takes a small, medium
 * or large size from the file name, which EnemyPanel2D reads to pick a lock-on anchor.
 * StartAnimation plays a named clip on the image, or a random entry clip when that name is
 * missing.
 */
using UnityEngine;

public class EnemyIcon : MonoBehaviour
{
	public static string AlphaBossEntry = "boss_entry_a";
	public static string AlphaBossBreak = "boss_break_a";
	public static string AlphaEnemyEntry = "enemy_entry_a";
	public static string AlphaEnemyDead = "enemy_dead_a";
	public static string AlphaEnemyRebirth = "enemy_rebirth";

	public SimpleSprite image;
	private EnemyIconSize iconSize = EnemyIconSize.M;

	public Texture2D texture;

	private void Start()
	{

	}
	private float oldAlpha;
	private void Update()
	{
		// Whenever the image's alpha differs from the last value seen, the current color is passed
		// back through SetColor.
		if (image != null && oldAlpha != image.color.a)
		{
			image.SetColor(image.color);
			oldAlpha = image.color.a;
		}
	}

	public void ResetBaseColor()
	{
		if(image != null)
		{
			image.SetColor(Color.white);
		}
	}

	public void SetupImages(EnemyMonsterInfo monsterInfo)
	{
		SetupImages(monsterInfo.ImageFile);
	}
	public void SetupImages(string filename)
	{
		texture = MissionGlobal.CacheManager.Load<Texture2D>(filename);
		SetupImages(filename, texture);
	}
	private void SetupImages(string filename, Texture2D tex)
	{
		// A null texture leaves the sprite, its position and its size unchanged.
		if (tex)
		{
			image.renderer.material.mainTexture = tex;
			image.Setup(tex.width, tex.height, new Vector2(0, tex.height), new Vector2(tex.width, tex.height));
			image.SetOffset(new Vector3(0, tex.height * 0.5f, 0));
			
			// The icon is placed at a fixed local offset below its parent.
			this.transform.localPosition = new Vector3(0, -170, 0);

			// ファイル名からアイコンサイズをセットする
			// enemy_s_XXXX.png  ->  EnemyIconSize.S
			if (filename.Contains("_l_"))
			{
				// The markers are checked in L, M, S order; a name with none of them keeps the
				// previous size, which is M by default.
				iconSize = EnemyIconSize.L;
			}
			else if (filename.Contains("_m_"))
			{
				iconSize = EnemyIconSize.M;
			}
			else if (filename.Contains("_s_"))
			{
				iconSize = EnemyIconSize.S;
			}
		}
	}

	public EnemyIconSize GetIconSize()
	{
		return iconSize;
	}

	public void StartAnimation(string name)
	{
		if (image != null && image.animation.GetClip(name) != null)
		{
			image.animation.Play(name);
		}
		else
		{
			string[] names =
			{
				"enemy_entry_a00001",
				"enemy_entry_a00002",
				"enemy_entry_a00003",
				"enemy_entry_a00004",
				"enemy_entry_a00005",
				"enemy_entry_a00006",
				"enemy_entry_a00007",
				"enemy_entry_a00008",
				"enemy_entry_a00009",
				"enemy_entry_a00010",
				"enemy_entry_a00011",
				"enemy_entry_a00012",
				"enemy_entry_a00013",
				"enemy_entry_a00014",
				"enemy_entry_a00015",
			};
			// Random.Range with integers excludes its upper bound, so any index from 0 to 14 can
			// be picked; with no image, nothing plays.
			string str = names[Random.Range(0, names.Length)];
			if (image != null)
			{
				image.animation.Play(str);
			}
		}
	}

}
