using System;
using UnityEngine;
using E = Dorbetor.PELRILIO.DragonFever.Protocol;

public class BannerUtility
{
	public static void Guide( E.MessageGuideImageInfo info )
	{
		// URL遷移はイベントWebViewを使用
		if( info.GuideType != ( int ) E.GUIDE_TYPE.OPENURL && !string.IsNullOrEmpty( info.RedirectUrl ) )
		{
			EventWebView webView = UnityEngine.Object.FindObjectOfType( typeof( EventWebView ) ) as EventWebView;
			if( webView != null )
			{
				webView.Open( BannerUtility.RedirectURL( info.RedirectUrl ), () => { BannerUtility.HandleRedirect( info ); } );
			}
		}
		else
		{
			BannerUtility.HandleRedirect( info );
		}
	}
	
	private static void HandleRedirect( E.MessageGuideImageInfo info )
	{
		switch( info.GuideType )
		{
		case ( int ) E.GUIDE_TYPE.GACHA:
		case ( int ) E.GUIDE_TYPE.MULTI_GACHA:
			//ガチャ画面
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Gacha );
			break;
		case ( int ) E.GUIDE_TYPE.SPECIAL_MISSION:
			//ミッション(スペシャル)
			ParamBank.Put( ParamBank.Key.SpecialMission, true );
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Mission );
			break;
		case ( int ) E.GUIDE_TYPE.QUIZ:
			//クイズ
			int quizId = info.GuideTypeId;
			ParamBank.Put( ParamBank.Key.QuizSetId, quizId );
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.Quiz );
			break;
		case ( int ) E.GUIDE_TYPE.VERSUS:
			//フレンド画面
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.Friend, HomeMenuController.MenuType.FriendHatsutomo);
			break;
		case ( int ) E.GUIDE_TYPE.OPENURL:
			//URL
			Application.OpenURL( BannerUtility.RedirectURL( info.RedirectUrl ) );
			break;
		case ( int ) E.GUIDE_TYPE.GIFT:
			//トレジャーメニュー
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.Gift );
			break;
		case ( int ) E.GUIDE_TYPE.TWITTER:
			//SNSの連携メニュー
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.SNSConnect );
			break;
		case ( int ) E.GUIDE_TYPE.PVE_MISSION:
			//ミッション(バトル陣)
			ParamBank.Put( ParamBank.Key.RaidMission, true );
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Mission );
			break;
		case ( int ) E.GUIDE_TYPE.HATSUTOMO_CAMPAIGN:
			//hatsutomoキャンペーン受付
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.HatsutomoCampaign );
			break;
		case ( int ) E.GUIDE_TYPE.EVENTSHOP:
			//イベントプリズム交換
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Shop );
			break;
		case ( int ) E.GUIDE_TYPE.SYNTHESIS:
			//モンスター合成画面
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.MonsterSynthesis );
			break;
		case ( int )E.GUIDE_TYPE.PVP_MISSION:
			//ミッション(PVP)
			ParamBank.Put( ParamBank.Key.SelectPvpMission, new object() );
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Mission );
			break;
		}	
	}
	
	// Webviewアクセス用にGameIDをURLの最後につける(format=urlを将来的に使用するかもしれないので、"?"付加のみは出来ません)
	public static string RedirectURL( string url )
	{
		// 既に"?"が付加されていた場合は"&"で繋げる
		return url + ( url.Contains( "?" ) ? "&" : "?" ) + "game_id=" + Observer.UserProfile.userIdentifier;
	}
}
