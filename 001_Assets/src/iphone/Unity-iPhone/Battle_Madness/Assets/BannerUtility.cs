/*
 * Sends the player to wherever a guide image entry points. Guide checks whether an entry that is
 * not of type REDIRECT carries a RedirectUrl. If it does, Guide shows that page in the scene's
 * EventWebView and calls HandleRedirect once the view closes; otherwise it calls HandleRedirect at
 * once. HandleRedirect maps GuideType to a menu request, a scene load or an external URL.
 * RedirectURL appends the player's game_id to a URL with ? or &, depending on whether the URL
 * already has a query string.
 */
using System;
using UnityEngine;
using E = Dorbetor.PELRILIO.DragonFever.Protocol;

public class BannerUtility
{
	public static void Guide( E.MessageGuideImageInfo info )
	{
		// URL遷移はイベントWebViewを使用
		if( info.GuideType != ConstGuideImage.REDIRECT && !string.IsNullOrEmpty( info.RedirectUrl ) )
		{
			// If the scene has no EventWebView, this path does nothing for the entry.
			EventWebView webView = UnityEngine.Object.FindObjectOfType( typeof( EventWebView ) ) as EventWebView;
			if( webView != null )
			{
				// The close callback runs the usual navigation, so the page is shown first and the
				// player is then sent on.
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
		// A GuideType not listed here does nothing.
		switch( info.GuideType )
		{
		case ConstGuideImage.GACHA:
		case ConstGuideImage.MIRACLE_GACHA:
			//ガチャ画面
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Gacha );
			break;
		case ConstGuideImage.SPECIAL_MISSION:
			//ミッション(スペシャル)
			ParamBank.Put( ParamBank.Key.SpecialMission, true );
			// Three cases share the Mission menu; each puts a different ParamBank key before
			// requesting it.
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Mission );
			break;
		case ConstGuideImage.QUIZ:
			//クイズ
			int quizId = info.GuideTypeId;
			// GuideTypeId is used as the quiz set id.
			ParamBank.Put( ParamBank.Key.QuizSetId, quizId );
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.Quiz );
			break;
		case ConstGuideImage.FIRST_FRIEND:
			//フレンド画面
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.Friend, HomeMenuController.MenuType.FriendHatsutomo);
			break;
		// Opened outside the app, with game_id added by RedirectURL.
		case ConstGuideImage.REDIRECT:
			//URL
			Application.OpenURL( BannerUtility.RedirectURL( info.RedirectUrl ) );
			break;
		case ConstGuideImage.GREETING_CARD:
			//トレジャーメニュー
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.Gift );
			break;
		case ConstGuideImage.SNS:
			//SNSの連携メニュー
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.SNSConnect );
			break;
		case ConstGuideImage.RAID_EVENT:
			//ミッション(バトル陣)
			ParamBank.Put( ParamBank.Key.RaidMission, true );
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Mission );
			break;
		case ConstGuideImage.HATSUTOMO_CAMP:
			//hatsutomoキャンペーン受付
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.HatsutomoCampaign );
			break;
		case ConstGuideImage.SHOP:
			//イベントプリズム交換
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Shop );
			break;
		case ConstGuideImage.FUSION:
			//モンスター合成画面
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.MonsterSynthesis );
			break;
		case ConstGuideImage.PVP:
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
