using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public partial class GachaEvent
{
	/// <summary>
	/// 召喚演出. 演出位置へカメラを移し、箱が開けられたら出たモンスターを並べる.
	/// レア(★5以上、enforceDialog なら全部)は詳細ダイアログを順に出し、最後に SNS 投稿と閉じる/もう一回ボタンを出す.
	/// </summary>
	private IEnumerator StartAnimation(List<MessageMonsterInfo> monsters, bool enforceDialog)
	{
		// カメラを演出位置へ(ReturnCameraPos で戻す)
		GameObject cameraGUI = GameObject.Find("CameraGUI");
		if (cameraGUI != null)
		{
			cameraPos = cameraGUI.transform.localPosition;
			cameraGUI.transform.localPosition = new Vector3(animPos.x, animPos.y, cameraPos.z);
		}
		MonsterDetailDialog.Instance.ShowPos = animPos;

		// 箱を開けるまで待つ
		openFlag = false;
		openButton.SetActive(true);
		while (!openFlag)
		{
			yield return null;
		}
		openButton.SetActive(false);

		// モンスターを並べる
		monsterIconList = new List<MonsterIconButton>();
		paramRareQueue.Clear();
		for (int i = 0; i < monsters.Count; ++i)
		{
			MonsterInfo info = new MonsterInfo(monsters[i]);
			MonsterIconButton button = Instantiate(monsterIconButtonPrefab, GetDestination(i), Quaternion.identity) as MonsterIconButton;
			tmpObjList.Add(button.gameObject);
			button.SetupImages(info);
			button.buttonActiveSwitch(false);
			monsterIconList.Add(button);

			DataMonsterRow row = DataTableUtility.GetMonsterData(monsters[i].MonsterId);
			if (row != null && (enforceDialog || row.rarity >= 5))
			{
				GetRareMonster effect = Instantiate(rareMonsterEffect) as GetRareMonster;
				tmpObjList.Add(effect.gameObject);
				effect.Setup(button.transform, row.rarity);

				var param = new MonsterDetailDialog.ResponseParameter();
				param.MyMonsterInfo = info;
				param.CloseButtonCallback = delegate () { StartCoroutine(ShowRareMonsterDialog()); };
				paramRareQueue.Enqueue(param);
			}
			yield return new WaitForSeconds(0.1f);
		}

		// レアモンスターの詳細を順に見せる
		if (paramRareQueue.Count > 0)
		{
			isShowRareDialog = true;
			StartCoroutine(ShowRareMonsterDialog());
			while (isShowRareDialog)
			{
				yield return null;
			}

			// レアを召喚したらアプリ評価をお願いする(評価ポップアップが閉じたら続ける)
			bool isRating = true;
			UniRateObserver.Instance.RareSummoned(delegate () { isRating = false; });
			while (isRating)
			{
				yield return null;
			}
		}

		// 高レアが出たら SNS 投稿を勧める
		ModalDialogSNS.ResponseParameterSNS snsParam = GetSnsPostParameter(monsters);
		if (snsParam != null)
		{
			ModalDialog.SNS.Open(snsParam);
		}

		if (retryPrice != null)
		{
			closeButton.SetActive(true);
			retryButton.SetActive(true);
		}
		else
		{
			closeOnlyButton.SetActive(true);
		}
		SetButtonActiveSwitch(true);
	}
}
