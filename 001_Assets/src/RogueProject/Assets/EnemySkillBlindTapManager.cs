/*
 * Feeds up to five tap circles to this object's material through the shader vectors _TapInfo1 to
 * _TapInfo5. Each frame, free slots take taps from TapEffectManager and cast them from the main
 * camera onto the mesh collider of the object named "ef_skill_enemy_blind". A hit starts a circle
 * whose z value rises as the squared sine of elapsed time and ends after 1.5 seconds. At most one
 * new circle starts per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySkillBlindTapManager : MonoBehaviour {

	public class CircleInfo
	{
		public Vector3 values;
		public float radian;
		public bool isTransparent;

		public CircleInfo()
		{
			values = new Vector3(0.0f, 0.0f, distance);
			radian = 0.0f;
			isTransparent = false;
		}

		public void DrawTransparentCircle(Vector3 worldPos)
		{
			// Maps the hit point into 0..1 across a 10 unit span, reversed: an x of 0 gives 0.5,
			// -5 gives 1 and 5 gives 0.
			values.x = 1.0f - ((worldPos.x + 5f) / 10f);
			values.y = 1.0f - ((worldPos.y + 2.4f) / 10f);
			values.z = 0.0f;
			radian = 0.0f;
			isTransparent = true;
		}
	}

	public class CircleInfoComparer : IComparer<CircleInfo>
	{
		public int Compare(CircleInfo o1, CircleInfo o2)
		{
			if(o1.radian < o2.radian) return -1;
			else if(o1.radian > o2.radian) return 1;
			else return 0;
		}
	}


	private const int circleMaxNum = 5;
	private const float distance = 100.0f;

	public bool disable = true;

	private Material mat;
	private Vector3 worldPos = Vector3.zero;

	private CircleInfoComparer tapCompare = new CircleInfoComparer();
	private List<CircleInfo> data = new List<CircleInfo>();

	private bool update = false;

	private MeshCollider col;
	private Ray ray;
	private RaycastHit hit;



	private void Start()
	{
		mat = renderer.material;

		for(int i=0; i<circleMaxNum; i++)
		{
			data.Add(new CircleInfo());
		}

		col = GameObject.Find("ef_skill_enemy_blind").GetComponent<MeshCollider>();
	}



	private void Update()
	{
		if(disable) return;
		if(col == null) return;

		int j = 0;

		for(int i=0; i<circleMaxNum; i++)
		{
			if(data[i].isTransparent)
			{
				data[i].radian += Time.deltaTime;
				data[i].values.z = Mathf.Pow(Mathf.Sin(data[i].radian), 2.0f);

				// z follows sin² of elapsed time, e.g. 0.5 s gives about 0.23. Past 1.5 s the slot
				// ends with z at 1 and radian at 100, which sorts it after every running circle.
				if(data[i].radian > 1.5f)
				{
					data[i].values.z = 1.0f;
					data[i].radian = distance;
					data[i].isTransparent = false;
					update = true;
				}
			}
			else
			{
				// j walks TapInfos separately from i, so each free slot checks the next tap entry.
				if(j >= circleMaxNum) continue;
				var info = TapEffectManager.Instance.TapInfos[j];
				j++;
				if(!info.enable || !info.isTap) continue;

				var camera = MissionGlobal.Stage.MainCamera;
				ray = camera.ScreenPointToRay(new Vector3(info.pos.x, info.pos.y, 0.0f));
				if(col.Raycast(ray, out hit, distance))
				{
					worldPos = hit.point;
					data[i].DrawTransparentCircle(worldPos);
					update = true;

					break;
				}
			}
		}

		if(update)
		{
			data.Sort(tapCompare);
			update = false;
		}

		mat.SetVector("_TapInfo1", data[0].values);
		mat.SetVector("_TapInfo2", data[1].values);
		mat.SetVector("_TapInfo3", data[2].values);
		mat.SetVector("_TapInfo4", data[3].values);
		mat.SetVector("_TapInfo5", data[4].values);
	}
}
