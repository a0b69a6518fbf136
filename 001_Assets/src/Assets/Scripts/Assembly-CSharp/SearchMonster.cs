/*
 * Runs a staff credit screen that pages through monster entries while the view turns with the
 * device. Start builds the credit table, creates the asset cache, preloads every credited monster
 * texture into it, then starts CountRound. CountRound waits up to three seconds or for a skip,
 * fades out the title, and then shows one page of StaffMonster instances at a time. Each page
 * stays for about 21 seconds before the next one is built. Update turns the camera and every shown
 * monster with the compass and gyro, or with the arrow keys when either sensor is off. Update does
 * nothing until CountRound sets operateEnable after the first page exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SearchMonster : MonoBehaviour
{
	public GameObject					searchCamera;

	public StaffMonster					staffMonster;

	/// <summary>
	/// Page of credit rows now being built; it runs from 1 to maxPage and then wraps back to 1.
	/// </summary>
	int									showIndex = 1;

	[HideInInspector]
	Vector3 							cameraRotation;
	/// <summary>
	/// Length of both sensor histories; each average divides every entry by this value, so a new
	/// history counts fully only once all 12 slots are filled.
	/// </summary>
	const int							arraySize = 12;
	StaffMonster[]						staffMonsters;

	[HideInInspector]
	bool								operateEnable = false;
	bool 								skip;

	//gyro
	Quaternion 							beforeAttitude;
	/// <summary>
	/// Frames in a row in which the gyro attitude moved by no more than 0.001 on x, y and z; a
	/// value under 15 counts as the device moving.
	/// </summary>
	int 								stopDeviceFrameCount = 10;
	float 								aveGyro;
	/// <summary>
	/// Recent half pitch rates, newest at index 0; their average becomes the bias removed from
	/// later readings.
	/// </summary>
	float [] 							beforeGyroes;
	
	[SerializeField]
	float 								upLimit = -50.0f;

	[SerializeField]
	float 								downLimit = 20.0f;

	/// <summary>
	/// Pitch the camera drifts back to while the device is still.
	/// </summary>
	float								defaultX = -20.0f;

	//compass
	float						initCompass;
	float						beforeCompassNative;
	/// <summary>
	/// Recent per-frame heading changes, newest at index 0; their average is added to the yaw each
	/// frame.
	/// </summary>
	float [] 					beforeCompasses;

	[SerializeField]
	public SimSprite[]			titleLogo;
	[SerializeField]
	public  SimSprite			textBG;

	[SerializeField]
	public SpriteText			textMessage;

	[SerializeField]
	public UIButton				skipButton;

	int maxPage;

	/// <summary>
	/// Order matters here: the table must exist before getStaffCreditPageNum reads it, and the
	/// cache object must exist before SetupStaffMonster looks up a GameObject by that name.
	/// </summary>
	IEnumerator Start ()
	{
		cameraRotation = new Vector3(defaultX, 0.0f, 0.0f);
		searchCamera.transform.localRotation = Quaternion.Euler (cameraRotation);

		beforeCompasses = new float[arraySize];
		beforeGyroes = new float[arraySize];
		for (int i = 0; i < arraySize; ++i) {
			beforeCompasses [i] = 0.0f;
			beforeGyroes[i] = 0.0f;
		}
		// Seeds the previous attitude so the first Update compares against a real reading.
		beforeAttitude = Input.gyro.attitude;

		DataStaffcreditTable.CreateTable();

		Input.compass.enabled = true;
		// Headings are measured from the reading taken at start.
		initCompass = Input.compass.magneticHeading;
		beforeCompassNative = 0.0f;

		maxPage = getStaffCreditPageNum();

		GameObjectUtility.CreateWithComponent<AssetCacheManager>(gameObject);
		
		yield return StartCoroutine(SetupStaffMonster());
		
		SceneLoader.Instance.RequestActiveLevel();
		
		SoundUtility.PlayBgm(1002);

		// CountRound never ends, so Start stays suspended here for the life of the scene.
		yield return StartCoroutine(CountRound());
	}

	void Update ()
	{
		if (operateEnable) {
			if (Input.gyro.enabled && Input.compass.enabled) {
				//heading
				float heading = Input.compass.magneticHeading - initCompass;
				float afterHeading = heading;

				heading -= beforeCompassNative;
				if(Mathf.Abs(heading) > 10.0f)
				{
					heading = beforeCompasses[0];
				}
				beforeCompassNative = afterHeading;

				// The average is taken from the history before the current change is added, so it
				// lags by one frame.
				float aveCompass = 0.0f;
				foreach (float _n in beforeCompasses) {
					aveCompass += (_n / arraySize);
				}
				// A near-zero average makes the view keep turning at 0.1 degrees per frame.
				if(Mathf.Abs(aveCompass) < 0.1f)
				{
					cameraRotation.y += 0.1f;
				}
				else
				{
					cameraRotation.y += aveCompass;
				}
				updateArray(heading, ref beforeCompasses);

				// Yaw past ±360 resets to 0, which is the same direction.
				if(Mathf.Abs(cameraRotation.y) > 360.0f)
				{
					cameraRotation.y = 0.0f;
				}
				
				//gyro
				Quaternion beforeGyro = Input.gyro.attitude;
				// Any attitude change above 0.001 marks the device as moving and restarts the
				// still count.
				if(Mathf.Abs(beforeAttitude.x - beforeGyro.x) > 0.001 ||
				   Mathf.Abs(beforeAttitude.y - beforeGyro.y) > 0.001 ||
				   Mathf.Abs(beforeAttitude.z - beforeGyro.z) > 0.001)
				{
					stopDeviceFrameCount = 0;
				}
				else
				{
					stopDeviceFrameCount++;
				}
				// Half the pitch rate minus the learned bias; anything under 0.1 counts as zero.
				float afterGyro = Input.gyro.rotationRate.x * 0.5f;
				float afterAveGyro = afterGyro - aveGyro;
				if(Mathf.Abs(afterAveGyro) < 0.1f)
				{
					afterAveGyro = 0.0f;
				}
				
				// Pitch follows the gyro only in the two portrait orientations, with opposite
				// signs; other orientations leave it unchanged.
				if(stopDeviceFrameCount < 15)
				{
					if(Screen.orientation == ScreenOrientation.Portrait)
					{
						cameraRotation.x -= afterAveGyro;
					}
					else if(Screen.orientation == ScreenOrientation.PortraitUpsideDown)
					{
						cameraRotation.x += afterAveGyro;
					}
				}
				else
				{
					// While still, the bias is relearned from the history and pitch eases toward
					// defaultX; for example x = -40 at deltaTime 0.016 gives -40 + 20 × 0.016 =
					// -39.68.
					aveGyro = 0.0f;
					foreach (float _n in beforeGyroes) {
						aveGyro += (_n / arraySize);
					}
					updateArray(afterGyro, ref beforeGyroes);
					if(Mathf.Abs(cameraRotation.x - defaultX) < 0.1f)
					{
						cameraRotation.x = defaultX;
					}
					else
					{
						cameraRotation.x += (defaultX - cameraRotation.x)*Time.deltaTime;
					}
				}

				// The stored pitch is kept within ±90, but the view is limited further below.
				if(cameraRotation.x > 90.0f)
				{
					cameraRotation.x = 90.0f;
				}
				else if(cameraRotation.x < -90.0f)
				{
					cameraRotation.x = -90.0f;
				}
				
				beforeAttitude = beforeGyro;
						
				Quaternion eulerAngle;
				
				// Only the applied rotation is held to upLimit..downLimit; the stored pitch may go
				// past those limits.
				if(cameraRotation.x < upLimit)
				{
					eulerAngle = Quaternion.Euler (upLimit, cameraRotation.y, 0.0f);
				}
				else if(cameraRotation.x > downLimit)
				{
					eulerAngle = Quaternion.Euler (downLimit, cameraRotation.y, 0.0f);
				}
				else
				{
					eulerAngle = Quaternion.Euler (cameraRotation);
				}
				
				searchCamera.transform.localRotation = eulerAngle;
				
				// The monsters take the same rotation as the camera.
				if(staffMonster != null)
				{
					foreach(StaffMonster monster in staffMonsters)
					{
						monster.transform.localRotation = eulerAngle;
					}
				}
			} 
			else 
			{
				// Keyboard fallback: the pitch limits of -50 and 10 here are fixed and ignore
				// upLimit and downLimit.
				if(Input.GetKey(KeyCode.DownArrow))
				{
					cameraRotation.x += 1.0f;
				}
				else if(Input.GetKey(KeyCode.UpArrow))
				{
					cameraRotation.x -= 1.0f;
				}
				
				if(Input.GetKey(KeyCode.RightArrow))
				{
					cameraRotation.y += 1.0f;
				}
				else if(Input.GetKey(KeyCode.LeftArrow))
				{
					cameraRotation.y -= 1.0f;
				}
				else
				{
					cameraRotation.y += 0.1f;
				}
				
				if(Mathf.Abs(cameraRotation.y) > 360.0f)
				{
					cameraRotation.y = 0.0f;
				}
				
				if(cameraRotation.x < -50.0f)
				{
					cameraRotation.x = -50.0f;
				}
				else if(cameraRotation.x > 10.0f)
				{
					cameraRotation.x = 10.0f;
				}
				
				Quaternion eulerAngleer = Quaternion.Euler ( cameraRotation );
				
				searchCamera.transform.localRotation = eulerAngleer;
				
				if(staffMonster != null)
				{
					foreach(StaffMonster enemy in staffMonsters)
					{
						enemy.transform.localRotation = eulerAngleer;
					}
				}	
			}
		}
	}

	/// <summary>
	/// Shifts every entry up by one slot, dropping the last one, and puts val at index 0.
	/// </summary>
	void updateArray(float val, ref float[] ary)
	{
		for(int index = ary.Length - 1; index >= 0; --index)
		{
			if(index != 0)
			{
				ary[index] = ary[index - 1];
			}
			else
			{
				ary[index] = val;
			}
		}
	}

	/// <summary>
	/// Creates every row of the current page at zero scale under this object, then moves to the
	/// next page; with maxPage 3 the pages go 1, 2, 3, 1.
	/// </summary>
	void SetupMonster()
	{
		DataStaffcreditRow[]array = DataTableUtility.GetStaffMonster(showIndex);
		
		staffMonsters = new StaffMonster[array.Length];
		for(int index = 0; index < array.Length; ++index)
		{
			staffMonsters[index] = (StaffMonster)Instantiate(staffMonster);
			staffMonsters[index].Setup(array[index]);
			staffMonsters[index].transform.localScale = Vector3.zero;

			UnityUtil.addChildGameObject(gameObject, staffMonsters[index].gameObject);
		}

		// With an empty table maxPage is 0, so this always sets 1.
		showIndex = ((showIndex >= maxPage) ? 1 : ++showIndex);
		
	}

	void DestroyMonster()
	{
		foreach(StaffMonster monster in staffMonsters)
		{
			Destroy(monster.gameObject);
		}
	}

	/// <summary>
	/// Ends the CountRound wait early and hides the button.
	/// </summary>
	void OnSkipButton()
	{
		skip = true;
		skipButton.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Title phase, then an endless page loop: BringIn, 20 seconds, Dismiss, 1 second, destroy the
	/// page, build the next.
	/// </summary>
	IEnumerator CountRound()
	{
		float waitTime = 3.0f;
		while(skip == false)
		{
			waitTime -= Time.deltaTime;
			if(waitTime < 0.0f)
			{
				skip = true;
			}
			yield return null;
		}
		
		float alpha = 1.0f;
		bool waitTitle = true;
		while(waitTitle)
		{
			foreach(SimSprite title in titleLogo)
			{
				// Alpha drops once per logo each frame, so with two logos the fade takes about
				// half a second instead of one.
				alpha -= Time.deltaTime;
				title.SetColor(new Color(1.0f, 1.0f, 1.0f, alpha));
			}
			textBG.SetColor(new Color(1.0f, 1.0f, 1.0f, alpha));
			textMessage.SetColor(new Color(1.0f, 1.0f, 1.0f, alpha));
			if(alpha < 0.0f)
			{
				waitTitle = false;
				foreach(SimSprite title in titleLogo)
				{
					title.gameObject.SetActive(false);
				}
				textBG.gameObject.SetActive(false);
				textMessage.gameObject.SetActive(false);
			}
			yield return null;
		}
		
		SetupMonster();
		
		operateEnable = true;
		
		while(true)
		{
			foreach(StaffMonster monster in staffMonsters)
			{
				monster.animation.Play("BringIn");
			}
			
			yield return new WaitForSeconds(20.0f);
			
			foreach(StaffMonster monster in staffMonsters)
			{
				monster.animation.Play("Dismiss");
			}
			
			yield return new WaitForSeconds(1.0f);
			
			DestroyMonster();
			SetupMonster();
		}
	}

	/// <summary>
	/// Collects each distinct image path of the credited monsters, groups the paths into packages
	/// and caches every texture from each package that loads.
	/// </summary>
	IEnumerator SetupStaffMonster()
	{
		DataStaffcreditTable.CreateTable();

		AssetLoader assetLoader = AssetLoader.Create();

		List<string> relativeAssetPath = new List<string>();
		foreach (DataStaffcreditRow row in DataStaffcreditTable.Data) 
		{
			var monster = DataTableUtility.GetMonsterData(row.monster_data_id);
			if (monster != null)
			{
				string assetPath = assetLoader.monsterAssetPath + monster.image;
				
				if (!relativeAssetPath.Contains(assetPath))
				{
					relativeAssetPath.Add(assetPath);
				}
			}
		}

		AssetCacheManager cacheManager = GameObject.Find("AssetCacheManager").GetComponent<AssetCacheManager>();

		Dictionary<string, GenericPair<int, List<string>>> package = AssetBundleUtility.GetPackageDictionary(assetLoader, relativeAssetPath);
		Dictionary<string, UnityEngine.Object> result = new Dictionary<string, UnityEngine.Object>();
		foreach (var p in package) {
			result.Clear();
			// result is cleared first so each package adds only its own textures.
			yield return StartCoroutine(assetLoader.Load<Texture2D>(result, p.Key, p.Value.A, p.Value.B));

			if (assetLoader.isDone) {
				foreach (var item in result) {
					cacheManager.Cache.Add(item.Key, item.Value);
				}
			}
		}
	}
	
	/// <summary>
	/// The page count is the highest show_index in the table, or 0 if the table has no rows.
	/// </summary>
	int getStaffCreditPageNum()
	{
		int pageNum = 0;
		foreach(DataStaffcreditRow _row in DataStaffcreditTable.Data)
		{
			if(pageNum < _row.show_index) pageNum = _row.show_index;
		}
		return pageNum;
	}
}
