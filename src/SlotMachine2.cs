/*
 * Runs a twelve-reel lottery machine that spins once and then destroys itself. A caller reads
 * Instance to create it and sets each reel's result through SetFinal, directly or from the
 * GAMBLING reply in superEggEnd; the player then drags the rocker down to its minimum angle.
 * Update drives every reel from its start angle toward the angle for its egg type along its own
 * curve, while coroutines play a sound per reel, drop one prefab per reel, and after reel 11
 * notify subscribers, may show the book, clean up and destroy the machine. bCreateFriend picks the
 * prefab and both lookup tables.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotMachine2 : MonoBehaviour {

	/// <summary>
	/// Step between reel faces; the six base angles below are its multiples, from -60 to -360.
	/// </summary>
	private const float PER_ANGLE = -60.0f;

	/// <summary>
	/// Static and read when Instance creates the object and again in GenerateEgg and
	/// GetAngleUseEggType, so changing it mid-spin switches tables for the reels still pending.
	/// </summary>
	public static bool bCreateFriend = false;

	public enum EggType
	{
		Height,
		Low,
		Middle,
		Height2,
		Low2,
		Middle2,
		Gold,
		Silver,
		Copper,
		Gold2,
		Silver2,
		Copper2,
		Green,
		Purple,
		BigEndurance,
		MiddleEndurance,
		SmallEndurance
	}

	public delegate void DelegateFunc();

	public static SlotMachine2 _Instance;
	public Camera camera;

	public Texture2D EggTex1;
	public Texture2D BookTex2;

	/// <summary>
	/// b_HasUsed is set when the spin starts and never cleared, so a machine spins only once;
	/// b_Grab marks a drag in progress; bShowBook is set when any book-type item drops.
	/// </summary>
	bool b_HasUsed = false;
	bool b_NeedRotate = false;
	bool b_Grab = false;
	bool bShowBook = false;

	public GameObject go_Rocker;
	public GameObject go_Collider;
	public GameObject[] RollerObj;

	public GameObject HeightObj;
	public GameObject MiddleObj;
	public GameObject LowObj;

	/// <summary>
	/// Filled only by the SetFinal overload that takes ids, and handed to ShowBook when a book item
	/// dropped.
	/// </summary>
	int[] IndexID = new int[12];

	public GameObject GoldEgg;
	public GameObject SilverEgg;
	public GameObject CopperEgg;

	public GameObject GreenEgg;
	public GameObject PurpleEgg;

	public GameObject BigEndurance;
	public GameObject MiddleEndurance;
	public GameObject SmallEndurance;

	public GameObject go_GenerateEggPos;
	public GameObject Background;

	bool[] bStartRotate = new bool[12];

	float[] fromRotation = new float[12];
	float[] toRotation = new float[12];

	Vector3[] StartAngle = new Vector3[12];

	EggType[] eggTypes = new EggType[12];

	/// <summary>
	/// Three full turns subtracted from each target, so every reel rolls past 1080 degrees before
	/// landing.
	/// </summary>
	public float extraRotation = 1080f;

	public float f_MaxAngle = 50f;

	public float f_MinAngle = -50f;

	Quaternion rockerStartRotation;

	public AnimationCurve Curve1;
	public AnimationCurve Curve2;
	public AnimationCurve Curve3;
	public AnimationCurve Curve4;
	public AnimationCurve Curve5;
	public AnimationCurve Curve6;
	public AnimationCurve Curve7;
	public AnimationCurve Curve8;
	public AnimationCurve Curve9;
	public AnimationCurve Curve10;
	public AnimationCurve Curve11;
	public AnimationCurve Curve12;

	/// <summary>
	/// Built in Start in reel order, so CurveList[i] shapes reel i.
	/// </summary>
	List<AnimationCurve> CurveList = new List<AnimationCurve>();

	public float rotateEndDelay = 2f;

	public float f_rockerReturnTime = 0.5f;

	float f_TouchHeight;
	float f_RockerToCollider;

	float f_ColliderToCamera;
	float StartTime;

	/// <summary>
	/// Per-reel start offsets in seconds; StartRotate reads rotateDelay[11] and the loops use these
	/// indices on twelve-element arrays, so exactly twelve entries are needed.
	/// </summary>
	public float[] rotateDelay;

	GameObject TempCollider;

	GameObject[] SoundObj = new GameObject[12];

	GameObject StartSound;

	//-60度开始滚
	float Angle_Height = PER_ANGLE; //高阶
	float Angle_Low = PER_ANGLE * 2.0f; //低阶
	float Angle_Middle = PER_ANGLE * 3.0f; //中阶
	float Angle_Height2 = PER_ANGLE * 4.0f; //高阶
	float Angle_Low2 = PER_ANGLE * 5.0f; //低阶
	float Angle_Middle2 = PER_ANGLE * 6.0f; //中阶

	int TexIndex = 0;

	private DelegateFunc vt;

	/// <summary>
	/// Explicit accessors combine handlers into vt, which DeleteMe invokes once after the last
	/// drop.
	/// </summary>
	public event DelegateFunc myDelegateFunc
	{
		add
		{
			vt = (DelegateFunc)Delegate.Combine(vt, value);
		}
		remove
		{
			vt = (DelegateFunc)Delegate.Remove(vt, value);
		}
	}

	/// <summary>
	/// Builds the SlotMachine3 prefab in friend mode and SlotMachine2 otherwise; the same component
	/// type drives both.
	/// </summary>
	public static SlotMachine2 Instance
	{
		get
		{
			if(SlotMachine2._Instance == null)
			{
				if(bCreateFriend == false)
					SlotMachine2._Instance = (GameObject.Instantiate(PrefabLoader.getPrefab("Pack/SlotMachine2", LoadType.GAMEOBJECT)) as GameObject).GetComponent<SlotMachine2>();
				else
					SlotMachine2._Instance = (GameObject.Instantiate(PrefabLoader.getPrefab("Pack/SlotMachine3", LoadType.GAMEOBJECT)) as GameObject).GetComponent<SlotMachine2>();
			}

			return SlotMachine2._Instance;
		}
	}

	private void shutdownBMusic()
	{
		Music.St_Self.audio.volume = 0;
	}

	private void openBMusic()
	{
		Music.St_Self.audio.volume = BanGameData.f_BGSound;
	}

	// Use this for initialization
	void Start () {

		// Background music stays muted for the whole run and is restored in DeleteMe.
		shutdownBMusic();

		GameObject Temp = PrefabLoader.getPrefab("Pack/QG/TempCollider", LoadType.GAMEOBJECT) as GameObject;
		TempCollider = GameObject.Instantiate(Temp) as GameObject;

		CurveList.Add(Curve1);
		CurveList.Add(Curve2);
		CurveList.Add(Curve3);
		CurveList.Add(Curve4);
		CurveList.Add(Curve5);
		CurveList.Add(Curve6);
		CurveList.Add(Curve7);
		CurveList.Add(Curve8);
		CurveList.Add(Curve9);
		CurveList.Add(Curve10);
		CurveList.Add(Curve11);
		CurveList.Add(Curve12);

		rockerStartRotation = go_Rocker.transform.localRotation;

		// These z distances feed the drag math: the collider's depth from the camera turns the
		// touch into a world point, and the rocker-to-collider distance is the horizontal side of
		// the angle.
		f_RockerToCollider = Mathf.Abs(go_Collider.transform.position.z - go_Rocker.transform.position.z);
		f_ColliderToCamera = Mathf.Abs (camera.transform.position.z - go_Collider.transform.position.z);

		// Needs at least twelve RollerObj entries; fromRotation[i] is the angle reel i is
		// interpolated from.
		for(int i = 0; i < 12; i++)
		{
			StartAngle[i] = RollerObj[i].transform.localEulerAngles;

			fromRotation[i] = RollerObj[i].transform.localEulerAngles.z;
			toRotation[i] = GetAngleUseEggType(eggTypes[i]) - extraRotation;
		}
	}

	// Update is called once per frame
	void Update () {

		if(Background != null)
		{
			Vector3 Temp = Background.transform.eulerAngles;
			// The background turns 10 degrees per second, independent of the spin.
			Temp.z += Time.deltaTime * 10f;
			Background.transform.eulerAngles = Temp;
		}

		// A grab can begin only before the first spin, from any raycast hit whose name starts with
		// Collider.
		if (Input.GetMouseButtonDown (0) && b_HasUsed == false) {
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray);
			foreach (RaycastHit hit in hits)
			{
				if (hit.transform.name.StartsWith ("Collider"))
				{
					b_Grab = true;
					
					SQYUIController.uiCtrlInstance.Title_Cur2None();
				}
			}
		} else if (Input.GetMouseButton (0)) {
			if (b_Grab == true) {
				// The touch is projected onto the collider's plane and measured vertically from
				// the rocker.
				Vector3 v3Temp = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, f_ColliderToCamera));
				f_TouchHeight = v3Temp.y - go_Rocker.transform.position.y;

				// Converts radians to degrees; with f_RockerToCollider = 2 and f_TouchHeight = -2 the result is -45 degrees.
				float TempAngle = Mathf.Atan2(f_TouchHeight,f_RockerToCollider) * 180 / 3.14159294f;
				
				// Example: a height of -3 against a distance of 2 gives about -56.3 degrees,
				// clamped to -50, which equals f_MinAngle and starts the spin.
				TempAngle = Mathf.Clamp (TempAngle, f_MinAngle, f_MaxAngle);
				
				go_Rocker.transform.localEulerAngles = new Vector3(0,0,TempAngle);

				// LetGo clears b_Grab, so this fires once per drag; releasing above the minimum
				// only springs the rocker back.
				if(TempAngle <= f_MinAngle)
				{
					LetGo();
					StartRotate();
				}
			}
		} else if (Input.GetMouseButtonUp (0)) {
			if(b_Grab == true)
				LetGo();
		}

		if(b_NeedRotate == true)
		{
			RotateUpdate();
		}
	}

	void RotateUpdate()
	{
		for(int i = 0; i < rotateDelay.Length; i++)
		{
			// Temp is seconds since reel i's own start; the reel keeps its angle until
			// rotateDelay[i] has passed.
			float Temp = Time.time - StartTime - rotateDelay[i];

			if(Temp > 0)
			{
				float Angle = 0f;
				
				// The curve input goes from 0 to 1 over rotateEndDelay seconds, and Mathf.Lerp
				// clamps its factor, so the reel holds the target afterwards; e.g. Gold in normal
				// mode targets -60 + 11 - 1080 = -1129 degrees.
				Angle = Mathf.Lerp(fromRotation[i],GetAngleUseEggType(eggTypes[i]) - extraRotation,CurveList[i].Evaluate(Temp / rotateEndDelay));
				
				RollerObj[i].transform.localEulerAngles = new Vector3(0,-90,Angle);
			}
		}
	}

	void LetGo()
	{
		Music.St_Self.audio.volume = 0;

		// The start sound is created once and kept for DeleteMe to delete.
		if(StartSound == null)
		{
			StartSound = PlayLotterSound.CreateSound();
			StartSound.GetComponent<PlayLotterSound>().PlayStartSound();
		}

		b_Grab = false;

		MiniItween.RotateTo(go_Rocker,rockerStartRotation,f_rockerReturnTime ,MiniItween.EasingType.EaseOutQuart, false);
	}

	void StartRotate()
	{
		b_HasUsed = true;
		b_NeedRotate = true;
		
		StartTime = Time.time;
		
		for(int i = 0; i < rotateDelay.Length; i++)
		{
			StartCoroutine(playSound(rotateDelay[i],i));
			
			// Egg i waits for the last reel's delay plus its own delay plus rotateEndDelay, then
			// GenerateEgg2 waits rotateDelay[i] again; with rotateDelay[11] = 1.1, rotateDelay[0]
			// = 0 and rotateEndDelay = 2, egg 0 drops at 3.1 s and egg 11 at 5.3 s.
			StartCoroutine(GenerateEgg(rotateDelay[11] + rotateDelay[i] + rotateEndDelay,i));
		}
	}

	IEnumerator playSound(float time,int index)
	{
		yield return new WaitForSeconds(time);

		// Each reel's sound object is made here, before its drop, and later reused by GenerateEgg2
		// and DeleteMe.
		SoundObj[index] = PlayLotterSound.CreateSound();
		SoundObj[index].GetComponent<PlayLotterSound>().PlayRunSound();
	}

	IEnumerator GenerateEgg(float time,int index)
	{
		yield return new WaitForSeconds(time);

		// Normal mode drops book items for the height, low and middle types, setting bShowBook,
		// and eggs for the metal types; a type with no case drops nothing.
		if(bCreateFriend == false)
		{
			switch(eggTypes[index])
			{
			case EggType.Height:
			case EggType.Height2:
				bShowBook = true;
				StartCoroutine(GenerateEgg2(rotateDelay[index],HeightObj,index));
				
				break;
				
			case EggType.Low:
			case EggType.Low2:
				bShowBook = true;
				StartCoroutine(GenerateEgg2(rotateDelay[index],LowObj,index));
				
				break;
				
			case EggType.Middle:
			case EggType.Middle2:
				bShowBook = true;
				StartCoroutine(GenerateEgg2(rotateDelay[index],MiddleObj,index));
				
				break;
				
			case EggType.Gold:
			case EggType.Gold2:
				
				StartCoroutine(GenerateEgg2(rotateDelay[index],GoldEgg,index));
				
				break;
				
			case EggType.Silver:
			case EggType.Silver2:
				StartCoroutine(GenerateEgg2(rotateDelay[index],SilverEgg,index));
				
				break;
				
			case EggType.Copper:
			case EggType.Copper2:
				StartCoroutine(GenerateEgg2(rotateDelay[index],CopperEgg,index));
				
				break;
				
			}
		}else{
			// Friend mode has no book types, so bShowBook stays false.
			switch(eggTypes[index])
			{
			case EggType.Green:
				StartCoroutine(GenerateEgg2(rotateDelay[index],GreenEgg,index));
				
				break;
				
			case EggType.Purple:
				StartCoroutine(GenerateEgg2(rotateDelay[index],PurpleEgg,index));
				
				break;
				
			case EggType.BigEndurance:
				StartCoroutine(GenerateEgg2(rotateDelay[index],BigEndurance,index));
				
				break;
				
			case EggType.MiddleEndurance:
				StartCoroutine(GenerateEgg2(rotateDelay[index],MiddleEndurance,index));
				
				break;
				
			case EggType.SmallEndurance:
				StartCoroutine(GenerateEgg2(rotateDelay[index],SmallEndurance,index));
				
				break;

			case EggType.Gold:
				
				StartCoroutine(GenerateEgg2(rotateDelay[index],GoldEgg,index));
				
				break;
				
			case EggType.Silver:
				StartCoroutine(GenerateEgg2(rotateDelay[index],SilverEgg,index));
				
				break;
				
			case EggType.Copper:
				StartCoroutine(GenerateEgg2(rotateDelay[index],CopperEgg,index));
				
				break;
				
			}
		}

		// Reel interpolation stops on reel 11's timer, not on whichever reel finishes last.
		if(index == 11)
		{
			b_NeedRotate = false;
		}
	}

	IEnumerator GenerateEgg2(float time,GameObject obj,int index)
	{
		yield return new WaitForSeconds(time);

		GameObject temp = GameObject.Instantiate(obj) as GameObject;
		
		temp.transform.position = go_GenerateEggPos.transform.position;
		
		temp.transform.parent = transform;

		SoundObj[index].GetComponent<PlayLotterSound>().PlayEggSound();

		// Only reel 11's drop schedules teardown, 2.5 s later; if reel 11's type has no case in
		// GenerateEgg, teardown never runs.
		if(index == 11)
			StartCoroutine(DeleteMe(2.5f));
	}

	IEnumerator DeleteMe(float time)
	{
		yield return new WaitForSeconds(time);

		SQYUIController.CanTouch = true;

		// Subscribers run before the book opens and before the machine destroys itself.
		if (vt != null)
			vt();

		if(bShowBook == true)
		{
			ShowBook.Instance.ShowUI(IndexID);
		}

		for(int i = 0;i < SoundObj.Length; i++)
		{
			SoundObj[i].GetComponent<PlayLotterSound>().Delete();
		}

		Music.St_Self.audio.volume = BanGameData.f_BGSound;

		StartSound.GetComponent<PlayLotterSound>().Delete();

		openBMusic();

		if(TempCollider != null)
		{
			Destroy(TempCollider);
			TempCollider = null;
		}

		// Unity then treats the destroyed object as null, so the next Instance read builds a fresh
		// machine.
		Destroy(gameObject);
	}

	/// <summary>
	/// Maps a type to one of six face angles. Normal mode pairs each book type with a metal type
	/// and adds 11 degrees, e.g. Silver2 gives -300 + 11 = -289, and a type with no case gives 11.
	/// Friend mode adds nothing and maps all three endurance types to -360.
	/// </summary>
	float GetAngleUseEggType(EggType eggType)
	{
		float Temp = 0f;

		if(bCreateFriend == false)
		{
			switch(eggType)
			{
			case EggType.Height:
			case EggType.Gold:
			
				Temp = Angle_Height;
			
				break;
			
			case EggType.Low:
			case EggType.Silver:

				Temp = Angle_Low;
			
				break;
			
			case EggType.Middle:
			case EggType.Copper:

				Temp = Angle_Middle;
			
				break;

			case EggType.Height2:
			case EggType.Gold2:

				Temp = Angle_Height2;

				break;

			case EggType.Low2:
			case EggType.Silver2:
				
				Temp = Angle_Low2;
				
				break;
				
			case EggType.Middle2:
			case EggType.Copper2:
				
				Temp = Angle_Middle2;
				
				break;
			}

			Temp += 11f;
		}else{
			switch(eggType)
			{
			case EggType.Gold:
				
				Temp = Angle_Height;
				
				break;
				
			case EggType.Silver:
				
				Temp = Angle_Low;
				
				break;
				
			case EggType.Copper:
				
				Temp = Angle_Middle;
				
				break;
				
			case EggType.Green:
				
				Temp = Angle_Height2;
				
				break;
				
			case EggType.Purple:
				
				Temp = Angle_Low2;
				
				break;
				
			case EggType.BigEndurance:
			case EggType.MiddleEndurance:
			case EggType.SmallEndurance:
				
				Temp = Angle_Middle2;
				
				break;
			}
		}

		return Temp;
	}

	public void SetFinal(EggType egg1_Type,EggType egg2_Type,EggType egg3_Type
	                     ,EggType egg4_Type,EggType egg5_Type,EggType egg6_Type
	                     ,EggType egg7_Type,EggType egg8_Type,EggType egg9_Type
	                     ,EggType egg10_Type,EggType egg11_Type,EggType egg12_Type)
	{
		// Types are stored by reel index; RotateUpdate and the drop coroutines read them during
		// the spin.
		eggTypes[0] = egg1_Type;
		eggTypes[1] = egg2_Type;
		eggTypes[2] = egg3_Type;
		eggTypes[3] = egg4_Type;
		eggTypes[4] = egg5_Type;
		eggTypes[5] = egg6_Type;
		eggTypes[6] = egg7_Type;
		eggTypes[7] = egg8_Type;
		eggTypes[8] = egg9_Type;
		eggTypes[9] = egg10_Type;
		eggTypes[10] = egg11_Type;
		eggTypes[11] = egg12_Type;

		SQYUIPlayer.playerInstanse.freshPlayerInfo();
	}

	public void SetFinal(EggType egg1_Type,EggType egg2_Type,EggType egg3_Type
	                     ,EggType egg4_Type,EggType egg5_Type,EggType egg6_Type
	                     ,EggType egg7_Type,EggType egg8_Type,EggType egg9_Type
	                     ,EggType egg10_Type,EggType egg11_Type,EggType egg12_Type,int[] ID)
	{
		eggTypes[0] = egg1_Type;
		eggTypes[1] = egg2_Type;
		eggTypes[2] = egg3_Type;
		eggTypes[3] = egg4_Type;
		eggTypes[4] = egg5_Type;
		eggTypes[5] = egg6_Type;
		eggTypes[6] = egg7_Type;
		eggTypes[7] = egg8_Type;
		eggTypes[8] = egg9_Type;
		eggTypes[9] = egg10_Type;
		eggTypes[10] = egg11_Type;
		eggTypes[11] = egg12_Type;

		// ID must hold at least twelve values; only the first twelve are copied.
		for(int i = 0;i < IndexID.Length; i++)
			IndexID[i] = ID[i];

		SQYUIPlayer.playerInstanse.freshPlayerInfo();
	}

	private void requestSuperEgg()
	{
		TALVENONetController.netCtrlInstance.RegisterRespondMethod(superEggEnd);
		HttpEngine httpEngine = onApplicationLaunched.networkEngine.httpEngine;
		
		httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(
			RequestType.GAMBLING, new GamblingParam(onApplicationLaunched.playerController.ur_id,"stone")));
	}

	// the GAMBLING answer's data: the twelve egg types, then the twelve ids when it carries them
	private void superEggEnd(Response r)
	{
		// Replies of other types return before unregistering, so the handler stays registered for
		// the GAMBLING reply.
		if (r.request.requestType != RequestType.GAMBLING) return;
		TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(superEggEnd);
		CommonResponse cr = r as CommonResponse;
		if (cr == null) return;
		if (cr.status == Response.ERROR)
		{
			UIPrompt.ShowErrorPrompt(cr.errorCode, null);
			return;
		}
		// touch comes back when the machine has dropped its eggs (DeleteMe)
		SQYUIController.CanTouch = false;
		if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_GetEgg_Start) TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.H2S_PlayCG;
		// Each int is cast by enum position, so 0 is Height and 16 SmallEndurance; at least twelve
		// entries are needed below.
		EggType[] t = Array.ConvertAll(cr.data, d => (EggType)d);
		// With 24 or more entries, entries 12 to 23 become the ids; otherwise IndexID is left as
		// it was.
		if (cr.data.Length >= 24) SetFinal(t[0], t[1], t[2], t[3], t[4], t[5], t[6], t[7], t[8], t[9], t[10], t[11], new ArraySegment<int>(cr.data, 12, 12).ToArray());
		else SetFinal(t[0], t[1], t[2], t[3], t[4], t[5], t[6], t[7], t[8], t[9], t[10], t[11]);
	}

	public void Reset(int StateID)
	{
		if(PlayerPrefs.GetString("Language") == "Japanese")
			Debug.LogError ("change to JP slot");

		// StateID 0 gives the first twelve children of ganggan1234 EggTex1; 1 gives them BookTex2
		// and child 13 MachineTex2; any other value changes nothing. Both act on _Instance, not
		// necessarily this object.
		if(StateID == 0)
		{
		for(int i = 0; i < 12; i++)
			{
				_Instance.transform.FindChild("ganggan1234").GetChild(i).renderer.materials[0].mainTexture = EggTex1;
			}
		}else if(StateID == 1)
		{
			for(int i = 0; i < 12; i++)
			{
				_Instance.transform.FindChild("ganggan1234").GetChild(i).renderer.materials[0].mainTexture = BookTex2;
			}

			_Instance.transform.FindChild("ganggan1234").GetChild(13).renderer.materials[0].mainTexture = MachineTex2;
		}
	}

	public Texture2D MachineTex1;
	public Texture2D MachineTex2;
}
