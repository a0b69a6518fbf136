/*
 * Places the coin-move bar at a given position and can queue a wide shake on its shaker child; the
 * reset puts the root and both children back at fixed positions.
 */
using UnityEngine;

public class CoinShaker : MonoBehaviour {
	
	public GameObject	bar;
	public GameObject	shaker;
	
	/**
	 * 表示位置を設定し、wide指定時は揺れアニメーションを再生する。
	 */
	public void SetCoinMoveBarPosition(Vector3 pos, bool wide)
	{
		transform.position = pos;
		if(wide) {
			// PlayQueued starts the shake only after any animation already playing on the shaker
			// has finished.
			shaker.animation.PlayQueued("CoinMoveBarShakeWide");
		}
	}
	
	/**
	 * 位置をリセット。
	 */
	public void ResetCoinMoveBarPosition() {
		transform.position = new Vector3(0, -20.0f, 0);
		shaker.gameObject.transform.localPosition = new Vector3(0, 0, 0);
		bar.gameObject.transform.localPosition = new Vector3(0, 0, 0);
	}
}
