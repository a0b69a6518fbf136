/*
 * Shows a pulsing highlight sprite: SetVisible switches the image and flag, and while both the
 * flag and MissionGlobal.IsEnable are true, Update fades alpha as (1 - cos rad) / 2, with rad
 * rising 4 per second.
 */
using UnityEngine;

/**
 * モンスタータップで操作できるかどうかのエフェクト
 */
public class MonsterPanelTapableEffect : MonoBehaviour {
	public SimSprite Image;
	
	private bool	visible = false;
	private float	rad = 0.0f;
	private Color	tmpColor = new Color(1, 1, 1, 1);
	/**
	 * visibleの変更
	 */
	public void	SetVisible(bool visible) {
		this.Image.gameObject.SetActive(visible);
		this.visible = visible;
	}

	void	Awake() {
		this.Image.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (!MissionGlobal.IsEnable) {
			return;
		}
		if (this.visible) {
			tmpColor.a = ( - Mathf.Cos(rad) + 1) / 2.0f;
			Image.SetColor(tmpColor);
			rad += Time.deltaTime * 4;
			if (rad > Mathf.PI * 4) {
				rad = 0;
			}
		}
	}
}
