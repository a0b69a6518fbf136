/*
 * Blocks input in three independent ways and tracks a menu transition window. Keyed reference
 * counts drive the UI manager's input lock, and Unlock restores input only once every key is
 * released; separate keyed counts spawn one fence object per key in front of the main camera; a
 * timer moves one shared fence in front of the camera until it expires. Update counts down the
 * timer and the transition window each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputBlocker : MonoBehaviour {
	public UIManager manager;
	public Object inputBlockerFence;
	private ReferenceCounter lockCounter = new ReferenceCounter();
	private float timerLockTime = 0.0f;
	private bool timerLocked = false;
	private GameObject timerInputBlocker;
	
	private ReferenceCounter colliderLockCounter = new ReferenceCounter();
	private Dictionary<string, GameObject> colliderMap = new Dictionary<string, GameObject>(0);
	
	private static InputBlocker instance = null;
	public static InputBlocker Instance {
		get {
			if ( instance == null ) {
				instance = FindObjectOfType(typeof(InputBlocker)) as InputBlocker;
			}
			return instance;
		}
	}
	
	//メニュー遷移中かどうか
	//true >> 遷移中、また他のページへアクセスできない
	//false >> 遷移が完了している、メニュー遷移可能
	public bool isMenuTransitioning { get; private set; }
	private float menuTransitionSeconds;

	public bool IsLocked {
		get {
			return timerLocked;
		}
	}
	
	// Use this for initialization
	void Start () {
		// The timer fence is created here, so TimerLock must not run before Start.
		timerInputBlocker = Instantiate(inputBlockerFence) as GameObject;
		timerInputBlocker.transform.parent = gameObject.transform;
		timerInputBlocker.transform.localPosition = MenuVector.standbyPos;
		
		isMenuTransitioning = false;
		menuTransitionSeconds = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (timerLocked) {
			timerLockTime -= Time.deltaTime;
			// When time runs out the shared fence returns to its standby position.
			if (timerLockTime < 0.0f) {
				timerLockTime = 0.0f;
				timerInputBlocker.transform.localPosition = MenuVector.standbyPos;
				timerLocked = false;
			}
		}
		
		if( isMenuTransitioning ) {
			menuTransitionSeconds -= Time.deltaTime;
			if( menuTransitionSeconds < 0.0f ) {
				//経過時間オーバーなので、遷移中フラグをOFFにする
				isMenuTransitioning = false;
				menuTransitionSeconds = 0.0f;
			}
		}
	}
	
	public void Lock(string key) {
		lockCounter.Add(key);
		// LockInput is called on every Lock, even while other keys already hold the lock.
		manager.LockInput();
	}
	
	public void Unlock(string key) {
		lockCounter.Sub(key);
		if (lockCounter.IsEmptyAll() == true) {
			manager.UnlockInput();
		}
	}
	
	public void UnlockImmediately() {
		lockCounter.Clear();
		manager.UnlockInput();
	}
	
	public void ColliderLock(string key) {
		// Only the first lock of a key spawns a fence; later locks of that key just add to its
		// count.
		bool first = colliderLockCounter.IsEmpty(key);
		colliderLockCounter.Add(key);
		if (first) {
			var gameObject = Instantiate(inputBlockerFence) as GameObject;
			gameObject.transform.parent = this.gameObject.transform;
			gameObject.transform.localPosition = CameraUtility.GetMainCameraPosXY(-4.0f);
			gameObject.name = gameObject.name + " [" + key + "]";
			
			colliderMap.Add(key, gameObject);
		}
	}
	
	public void ColliderUnlock(string key) {
		colliderLockCounter.Sub(key);
		// The fence stays until the key's count is back to empty.
		if (colliderLockCounter.IsEmpty(key)) {
			if (colliderMap.ContainsKey(key)) {
				Destroy(colliderMap[key]);
				colliderMap.Remove(key);
			}
		}
	}
	
	public bool ColliderLocked {
		get {
			return colliderMap.Count != 0;
		}
	}
	
	public void ColliderUnlockImmediately() {
		foreach (var pair in colliderMap) {
			Destroy(pair.Value);
		}
		colliderMap.Clear();
		colliderLockCounter.Clear();
	}
	
	public void TimerLock(float second) {
		// Keeps the longer of the remaining and requested times: with 0.5 s left, TimerLock(0.3)
		// leaves 0.5 and TimerLock(2) sets 2.
		if (timerLockTime < second) {
			timerLockTime = second;
		}
		
		if (timerLocked == false) {
			timerInputBlocker.transform.localPosition = CameraUtility.GetMainCameraPosXY(-4.0f);
			timerLocked = true;
		}
	}

	public void SetMenuTransitioning(float second) {
		isMenuTransitioning = true;
		// Unlike TimerLock, this overwrites any remaining transition time.
		menuTransitionSeconds = second;
	}
}
