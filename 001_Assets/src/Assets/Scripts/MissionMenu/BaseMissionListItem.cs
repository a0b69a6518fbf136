/*
 * Base class for mission-list banners. It loads the boss picture and the background through
 * TextureManager, colors the stage banner by the boss's attribute, and darkens an uncleared boss
 * with a question mark. Subclasses change the boss scale and bottom position through the virtual
 * getters, and Release returns both textures.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class BaseMissionListItem : MonoBehaviour
{
	private const float BOSS_BACKGROUND_HEIGHT_PX = 260;
	private const float BOSS_BACKGROUND_WIDTH_PX = 640;

	public GameObject clearedObj;
	public GameObject newObj;
	public SimpleAtlasSprite stageBanner;
	public SimpleSprite bossBackground;
	public SimpleSprite bossImage;
	public SpriteText bossQuestion;
	public UIButton3D imageButton;

	protected static Color colorNormal = MenuColor.Normal;
	protected static Color colorSpecial = MenuColor.Special;
	protected static Color colorParty = MenuColor.Party;
	private static Color bossHiddenColor = new Color(0.0627451f,0.0627451f,0.0627451f,1.0f);
	private static Color bossKnownColor = Color.white;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public virtual void Release()
	{
		TextureManager.Instance.Release(this.bossImage);
		TextureManager.Instance.Release(this.bossBackground);
	}

	protected void Setup(string backgroundImage, int bossMonsterId, bool cleared)
	{
		// The boss image stays hidden unless its texture loads.
		this.bossImage.gameObject.SetActive(false);
		// The banner keeps colorNormal unless monster data is found for a positive boss id.
		var stageColor = colorNormal;
		if (bossMonsterId > 0)
		{
			var data =  DataTableUtility.GetMonsterData(bossMonsterId);
			if (data != null)
			{
				this.SetupBossImage(data.image);
				stageColor = ConstAttribute.GetColor(data.attribute);

				// An uncleared boss is drawn in the dark hidden color with the question mark
				// shown.
				this.bossImage.SetColor(cleared ? bossKnownColor : bossHiddenColor);
				this.bossQuestion.gameObject.SetActive(!cleared);
			}
		}

		this.SetupBossBackground(backgroundImage);
		this.stageBanner.SetColor(stageColor);
	}

	void SetupBossImage(string image)
	{
		Texture2D tex = TextureManager.Instance.GetTexture(image);
		if (tex != null)
		{
			float scale = GetBossScale(tex);
			var w = this.bossImage.width * scale;
			var h = this.bossImage.height * scale;
			var bottom = GetBossBottom(tex);
			this.bossImage.GetComponent<Renderer>().material.mainTexture = tex;
			// The scaled rect is centered horizontally. For example, with a texture 512 wide and w
			// 300, x = 256 − 150 = 106; its vertical position comes from GetBossBottom.
			this.bossImage.Setup(this.bossImage.width, this.bossImage.height, 
				new Vector2(tex.width / 2f - w / 2, bottom),
				new Vector2(w, h));

			this.bossImage.gameObject.SetActive(true);
		}
	}

	protected virtual float GetBossScale(Texture2D tex)
	{
		if (tex.height < 1024)
		{
			return 1.0f;
		}
		return 1.3333334f;
	}

	protected virtual float GetBossBottom(Texture2D tex)
	{
		if (tex.height < 1024)
		{
			// Short textures use a fixed bottom of 445; taller ones use their full height.
			return 445.0f;
		}
		return tex.height;
	}

	void SetupBossBackground(string image)
	{
		Texture2D tex = TextureManager.Instance.GetTexture(image);
		if (tex != null)
		{
			this.bossBackground.GetComponent<Renderer>().material.mainTexture = tex;
			// The background uses a fixed 640-pixel width starting at 260 on the vertical axis,
			// with the sprite's own height.
			this.bossBackground.Setup(this.bossBackground.width, this.bossBackground.height, 
				new Vector2(0.0f, BOSS_BACKGROUND_HEIGHT_PX),
				new Vector2(BOSS_BACKGROUND_WIDTH_PX, this.bossBackground.height));
		}
	}
}
