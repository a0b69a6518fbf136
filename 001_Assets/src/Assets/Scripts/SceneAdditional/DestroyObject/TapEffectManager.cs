/*
 * Shows a particle burst where the screen is tapped, using a fixed pool of five effects indexed by
 * finger id. Each frame it collects touches that began or ended and remembers where each finger
 * went down. On release within 15 pixels of that point, it moves the matching effect to the world
 * position and emits for about 0.3 seconds. TapInfos is public and rebuilt every frame, so other
 * code can read isTap for the current frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TapEffectManager : MonoBehaviour {
	
	public const int EffectNum = 5;
	
	public GameObject tapEffectPrefab;
	Vector3 tmpV = new Vector3();
	
	private static TapEffectManager instance;
	
	public static TapEffectManager Instance
	{
		get {
		    if (instance == null) {
		        instance = FindObjectOfType(typeof(TapEffectManager)) as TapEffectManager;
		    }
		    return instance;
		}
	}

	public TapInfo[] TapInfos;
	GameObject[] tapEffects;
    float[] emitTimes;
	Vector2[] pressPositions;

	IEnumerator Start()
	{
		// The pool is built only after five seconds, and Update returns early until its last slot
		// exists.
		yield return new WaitForSeconds(5.0f);
		tapEffects = new GameObject[EffectNum];
		emitTimes = new float[EffectNum];
		pressPositions = new Vector2[EffectNum];
		TapInfos = new TapInfo[EffectNum];

		int cnt=0;
		while(cnt < EffectNum)
		{
			tapEffects[cnt] = Instantiate(tapEffectPrefab,Vector3.zero,Quaternion.identity) as GameObject;
			tapEffects[cnt].transform.parent =  this.gameObject.transform;
			tapEffects[cnt].particleEmitter.emit = false;
            // float.MaxValue marks a slot as not emitting, so the 0.3-second timeout check never
            // fires for it.
            emitTimes[cnt] = float.MaxValue;
			pressPositions[cnt] = Vector2.zero;
			
			TapInfos[cnt] = new TapInfo(cnt,false,false,Vector2.zero);
			cnt++;		
		}
	}
	
    void Update()
    {
		if(tapEffects == null || tapEffects[EffectNum-1] == null) {
        	return;
		}
		for(var i = 0; i < EffectNum; ++i) {
			if(emitTimes[i] < Time.time-0.3f) {
				tapEffects[i].particleEmitter.emit = false;
				emitTimes[i] = float.MaxValue;
			}
			TapInfos[i].enable = false;
			TapInfos[i].isTap = false;
		}
		if(0 < Input.touchCount) {
			for(var i = 0; i < Input.touches.Length; ++i) {
				if(i >= EffectNum) {
					break;
				}
				Touch touch = Input.touches[i];
				if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Ended) {
					if(touch.fingerId < EffectNum) {
						TapInfos[i].Set(touch.fingerId,
						touch.phase.Equals(TouchPhase.Began),
						touch.phase.Equals(TouchPhase.Ended),
						touch.position);
						TapInfos[i].enable = true;
					}
				}
			}
		}
		var camera = CameraUtility.GetMainCamera();
		if(camera == null) {
			return;
		}
		for(var i = 0; i < EffectNum; ++i) {
			var tap = TapInfos[i];
			if(tap == null || tap.enable == false || tap.index >= EffectNum) {
				continue;
			}
			if(tap.isDown == true) {
				pressPositions[tap.index].Set(tap.pos.x, tap.pos.y);
			}
			if(tap.isUp == true) {
				// A release more than 15 pixels from its press counts as a drag. For example, a
				// press at (100,100) and a release at (110,105) are about 11.2 pixels apart, so
				// that counts as a tap.
				if (15f < Vector2.Distance(tap.pos, pressPositions[tap.index]))
				{
					continue;
				}
				tap.isTap = true;
				tmpV.Set(tap.pos.x, tap.pos.y, 0);
				var pos = camera.ScreenToWorldPoint(tmpV);
				tapEffects[tap.index].transform.localPosition= new Vector3(pos.x,pos.y,-9.0f);
				tapEffects[tap.index].particleEmitter.emit = true;
				emitTimes[tap.index] = Time.time;
			}
		}
    }

	public class TapInfo
	{
		public TapInfo(int index, bool isDown, bool isUp, Vector2 pos)
		{
			this.Set(index, isDown, isUp, pos);
		}

		public void Set(int index,bool isDown, bool isUp,Vector2 pos)
		{
			this.index = index;
			this.isDown = isDown;
			this.isUp = isUp;
			this.pos = pos;
		}
		
		public bool enable;
		public int index;
		public bool isDown;
		public bool isUp;
		public Vector2 pos;
		public bool isTap;
	}
}
