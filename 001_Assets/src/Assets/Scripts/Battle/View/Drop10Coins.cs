/*
 * On tap, drops ten silver coins at the pool's drop position, each one shifted randomly along x.
 */
using UnityEngine;

public class Drop10Coins : MonoBehaviour {
	public UIButton button;
	public AnimationObject animTest;
	/// <summary>
	/// One vector is reused for every drop, so no new one is built for each coin.
	/// </summary>
	private Vector3 tmpV = new Vector3();

	private void Start() {
		button.AddInputDelegate(OnInputTestButton);
	}

	public void OnInputTestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			animTest.StartAnimation(AnimationObject.SimpleSmall);

			for(int i = 0; i < 10; i++) {
				DropRandomCoin();
			}
		}
	}

	public void DropRandomCoin() {
		Vector3 pos = MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropCoinPosition();

		// Random.value lies in [0,1], so the x offset spans -2.5 to +2.5 around the drop position.
		tmpV.Set( pos.x + Random.value * 5 - 2.5f,
			pos.y,
			pos.z);

		MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(DropObjectType.CoinSilver, tmpV, false, "DropRandomCoin");
	}
}
