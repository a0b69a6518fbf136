/*
 * Event banner that, through Setup or SetupGacha, puts its own sprite into the triplet's C slot.
 * Setup also sets BannerBase's OnButtonClick to pass the entry to BannerUtility.Guide, and
 * ToGachaImageHolder sets it to open the gacha menu instead.
 */
using UnityEngine;
using E = Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// イベントバナーを扱うクラスです.
/// </summary>
public class BannerImage : BannerBase
{
	public SimpleSprite bannerImage; // バナー画像

	/// <summary>
	/// バナー情報をセットアップします.
	/// </summary>
	/// <param name="info">バナー情報です.</param>
	public void Setup( GenericTriplet< E.MessageGuideImageInfo, Texture2D, SimpleSprite > info )
	{
		// Gives whoever holds the triplet access to this banner's sprite.
		info.C = this.bannerImage;

		this.OnButtonClick = () =>
		{
			BannerUtility.Guide( info.A );
		};
	}

	/// <summary>
	/// ガチャ情報をセットアップします.
	/// </summary>
	/// <param name="info">バナー情報です.</param>
	public void SetupGacha( GenericTriplet< E.MessageGuideImageInfo, Texture2D, SimpleSprite > info )
	{
		info.C = this.bannerImage;
	}
	
	/// <summary>
	/// ガチャのバナー情報をセットアップします.
	/// </summary>
	public void ToGachaImageHolder()
	{
		// A clear colour makes the sprite invisible, but taps still open the gacha menu.
		this.bannerImage.Color = Color.clear;

		this.OnButtonClick = () =>
		{
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Gacha );
		};
	}
}
