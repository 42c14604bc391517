/*
 * Runs a racing kart through a race. Once racing has started, and while the kart is alive and
 * unfinished, Update runs the flip, blocked and wrong-way checks, refreshes the waypoint index
 * curIdx on a timer and, for the user's kart, switches wheel paths by terrain. A failed check,
 * going out of bounds or an explosion calls OnDead and then Relive, which puts the kart back on
 * the path and brings it back through a coroutine. OnEnterFinishZone counts laps from curIdx, and
 * Finished records the result and stops the car.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CarTools : MonoBehaviour 
{
	/// <summary>
	/// Every collider of the kart is put on this layer while it respawns or lies blown up;
	/// SetDefaultLayer returns them to LAYER_CAR.
	/// </summary>
	public static string LAYER_STEALTH = "Stealth";
	public static string LAYER_CAR = "Car";
	
	public float AISteerFactor = 1.5f;
	
	public delegate void delegate_OnDead();
	
	[HideInInspector]
	public GameObject fire1, fire2;
	public Renderer[] renderers;
	/// <summary>
	/// Single-bit mask built in Start from the terrain layer; GetGroundPos raycasts only against
	/// it.
	/// </summary>
	LayerMask ground;
	
	public GameObject character;
	public GameObject rogdollPrefab;
	GameObject rogdoll;
	
	RaycastHit hit;
	/// <summary>
	/// Each renderer's own material, saved by SetTransparent at the same index as in renderers, so
	/// that ResetMat can put it back.
	/// </summary>
	Material[] materials;
	public bool isDead;

	//==================
	// components
	//==================
	Transform myTransform;
	Rigidbody body;
	CarDynamics carDynamics;
	Axles axles;
	public PropsController propsController;
	public CarSetUp carSetUp;
	public float distOverGround = 0.01f;

	//==================
	// checking...
	//==================
	float flipTime = 2f;
	/// <summary>
	/// Seconds the kart has stayed rolled past the flip range; goes back to zero once it is
	/// upright.
	/// </summary>
	float flipResetTimer;
    float wrongWayTime = 4f;
	float wrongWayResetTimer;
	
	/// <summary>
	/// Paces CheckCarPosition so that curIdx is searched for only when this reports ready, not
	/// every frame.
	/// </summary>
	Regulator checkPosTimer;
	float checkPosFrequence = 5f;
	
	/// <summary>
	/// Waypoint index kept by WayPointsMgr.GetTargetIdx; it chooses the path direction for
	/// wrong-way checks, the respawn spot and whether a finish-zone entry counts as a lap.
	/// </summary>
	public int curIdx;
	public float distToTargetSqr;
	public int round;
	
	public bool finished;

	public bool ShowCarData = false;

	int coinCollect;

	/// <summary>
	/// Starts at the enum's default value, so the first CheckTerrain acts only when the point type
	/// differs from it.
	/// </summary>
	PointType lastPointType;
	
	/// <summary>
	/// Set while a PullBack is pending, so that repeated boundary hits within that second schedule
	/// only one.
	/// </summary>
	bool isCrossBound;
	
	
	public delegate_OnDead onDead_delegate;
		
	public float lastEnterTime;
	
	public bool isTransparent;
	
	public CarName carName { get; set;}
	public CharacterName characterName { get; set; }

	Dictionary<string,string> displayNames = new Dictionary<string, string>(){
		{"Lighting","莱特"},
	    {"Suger","苏格"},
		{"Lunel","吕内尔"},
		{"Stark","施塔克"},
		{"Calhoun","卡尔霍恩"},
		{"Shylock","夏洛克"},
		{"Count","康特"}};


	/// <summary>
	/// Falls back to the name itself when it has no entry, so an unknown character still gets a
	/// readable result name.
	/// </summary>
	string GetDisplayName(string englishName) {
		string ret;
		if(displayNames.ContainsKey(englishName)){
			ret = displayNames[englishName];
		}else{
			ret = englishName;
		}
		return ret;
	}



	public void Start() 
	{
		// cache...
		myTransform = transform;
		body = rigidbody;
		carDynamics = GetComponent<CarDynamics>();
		
		axles = GetComponent<Axles>();
		
		carSetUp = GetComponent<CarSetUp>();
		
		checkPosTimer = new Regulator(checkPosFrequence);
		if(!carDynamics.carController.isUserControl){
			// AI karts reset after 1.2 s of driving the wrong way instead of 4 s.
			wrongWayTime = 1.2f;
		}
		
		// get ground layer
		int layer = LayerMask.NameToLayer(LayerName.TerrainLayer);
		// Turns the layer number into a mask; layer 8, for example, gives 256.
		ground = 1 << layer;
	}

	void Update()
	{
		if(isDead)
			return;
		
		if(WayPointsMgr.Instance.len == 0){
            return;
        }

		if(!GameManager.Instance.startRacing)
			return;
		
		if(finished)
			return;
		
		// The checks run before CheckCarPosition, so a reset this frame uses the curIdx from the
		// last timer tick.
		CheckCar();
		
		CheckCarPosition();
		// Refreshed every frame, although curIdx itself changes only on checkPosTimer ticks.
		distToTargetSqr = WayPointsMgr.Instance.GetDistToTargetSqr(curIdx, myTransform.position);
		
		if(carDynamics.carController.isUserControl){
			CheckTerrain();
		}
	}
	
	public void CheckCarPosition()
	{
		if(!checkPosTimer.isReady())
			return;
		
		WayPointsMgr.Instance.GetTargetIdx(ref curIdx, myTransform.position);
	}
	
	public void CheckTerrain() {
		PointType type = WayPointsMgr.Instance.GetPointType(curIdx);
		// Cliff points leave the wheel-path setting and lastPointType as they were, so the next
		// non-cliff point is compared with the type before the cliff.
		if(type == lastPointType || type == PointType.Cliff)
			return;
		
		bool showPath = (type == PointType.Sand);
		
		for(int i=0;i<axles.allWheels.Length;++i) {
			axles.allWheels[i].IsShowPath = showPath;
		}
		
		MyDebug.Log("Terrain Type Change : " + lastPointType + " -> " + type);
		lastPointType = type;
	}
	
	public void CheckCar()
	{
		// The || stops at the first true result, so in that frame the later checks are skipped and
		// their timers do not advance.
		if( Check_If_Car_Is_Flipped() || 
			carDynamics.Check_Car_If_Blocked() ||
			Checke_If_Wrong_Direction())
		{
			MyDebug.Log(carName + " CheckCar  Dead!");
			// dead here!!!
			OnDead ();

			// The current position is passed on so that, on an ordinary segment, the kart is
			// placed at the nearest point of the path.
			Relive(myTransform.position);
		}
	}
	
	bool Checke_If_Wrong_Direction()
	{
		Vector3 dir;
		
		// On level 5 at index 0 the direction is taken from segment 1 instead.
		if(curIdx == 0 && Application.loadedLevel == 5){
			WayPointsMgr.Instance.GetCurrentPathDir(curIdx + 1,out dir);
		}else{
			WayPointsMgr.Instance.GetCurrentPathDir(curIdx, out dir);
		}
		
		// A negative dot product means the kart faces more than 90 degrees away from the path
		// direction.
		if(Vector3.Dot(dir, myTransform.forward) < 0f){

			wrongWayResetTimer +=  Time.deltaTime;

			if(carDynamics.carController.isUserControl) {
				if(wrongWayResetTimer > 1f) {
					GameManager.Instance.ShowMessage("wrong direction!",-1f);
				}
			}

		}else{
			if(carDynamics.carController.isUserControl) {
				// The message is hidden only if the timer had got past the 1-second point where it
				// could have been shown.
				if(wrongWayResetTimer > 0.99f) {
					GameManager.Instance.HideMessage();
				}
			}
			wrongWayResetTimer = 0f;
		}
		
		// For the user's kart the warning appears after 1 s and the reset happens after 4 s; an AI
		// kart resets after 1.2 s and gets no message.
		if(wrongWayResetTimer > wrongWayTime){
			
			if(carDynamics.carController.isUserControl){
				GameManager.Instance.HideMessage();
			}
			
			wrongWayResetTimer = 0f;
			
			MyDebug.Log(carName + " Checke_If_Wrong_Direction");
			
			Debug.Log(dir);
			Debug.Log(myTransform.forward);
			return true;
		}
		return false;
	}
	
	bool Check_If_Car_Is_Flipped()
	{
		// localEulerAngles.z lies in 0..360, so 80..280 means a roll of more than 80 degrees
		// either way; z = 300 (a roll of -60) counts as upright.
		if(myTransform.localEulerAngles.z > 80f && myTransform.localEulerAngles.z < 280f)
		{
			flipResetTimer += Time.deltaTime;
		}
		else
		{
			flipResetTimer = 0f;
		}
		
		if(flipResetTimer > flipTime){
			MyDebug.Log(" Check_If_Car_Is_Flipped");
			return true;
		}
		return false;
	}
	
	public void OnCrossBound()
	{
		if(isDead || isCrossBound)
			return;
		
		MyDebug.Log("Cross Bound!");
		
		isCrossBound = true;
		
		if(carDynamics.carController.isUserControl)
			GameManager.Instance.ShowMessage("out of bounds!", 1.5f);                    
			
		// The kart keeps driving for one more second before it is reset.
		Invoke("PullBack", 1f);
	}
	
	void PullBack()
	{
		isCrossBound = false;	
		
		// If the kart died in the meantime, for example by blowing up, only the flag is cleared.
		if(!isDead)
		{
			OnDead();
			Relive(myTransform.position);
		}
	}

	public void OnGetCoin() {
		coinCollect++;
		// The count is also put into the result as ext in Coin mode.
		GameManager.Instance.ShowCoin(coinCollect);
	}
	
	// portal!!!
	public void OnPortal(ref Vector3 destPos, ref Vector3 destAngle)
	{
		myTransform.position = destPos;
		myTransform.eulerAngles = destAngle;
		
		Vector3 velocity = rigidbody.velocity;
		
		// Keeps the speed but turns it to the new facing; 20 units/s sideways becomes 20 units/s
		// straight ahead.
		rigidbody.velocity =  rigidbody.transform.forward * velocity.magnitude;
		
		if(this.carDynamics.carController.isUserControl){
			Camera.mainCamera.GetComponent<CarCameras>().SetLookAt();
		}
		
	}
	
	public void OnDead() 	
	{
		// isDead stops Update and blocks OnCrossBound and BlewUp until ReliveIE clears it.
		isDead = true;
		carDynamics.OnDead();
		
		carDynamics.carController.OnDead();
		
		if(propsController){	
			propsController.OnDead();
		}
		
		if(onDead_delegate != null){
			onDead_delegate();
		}
	}
    public delegate void delegate_OnLive();
	public delegate_OnLive onLive_delegate;
	
	public void Relive(Vector3 lastPos)
	{
		// A cliff point places the kart at that waypoint and moves curIdx on; the last waypoint
		// uses the one before it; any other index projects lastPos onto the current segment.
		if(WayPointsMgr.Instance.IsCliff (curIdx)){
			ResetTransformToTargetPos();
		} else if(curIdx == WayPointsMgr.Instance.wayPoints.Length - 1){
			ResetTransformToPrePos();
		} else{
			ResetTransformByLastPos(lastPos);
		}
		
		if(onLive_delegate != null){
			onLive_delegate();
		}
		// The kart stays dead while the coroutine runs, so the placement above happens first and
		// the controls come back later.
		StartCoroutine(ReliveIE());
	}
	
	IEnumerator ReliveIE()
	{
		SetLayer(LAYER_STEALTH);
		SetTransparent();
		
		yield return new WaitForSeconds(0.1f);
		// Velocity is cleared 0.1 s after placement; the user's kart then waits another 1.5 s
		// before the nearby-kart check.
		rigidbody.velocity=Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		if(carDynamics.carController.isUserControl)
			yield return new WaitForSeconds(1.5f);
		
		float time = 0f;
		// Waits while other active karts are within 3 units (9 is the squared distance), but for no
		// more than about 3 seconds (30 checks of 0.1 s). After that it respawns anyway.
		while(CarsManager.Instance.IsActiveCarsAround(this.gameObject, 9f))
		{
			MyDebug.Log("Cann't Relive, CarsAround..., wait... ");
			yield return new WaitForSeconds(0.1f);
			time += 0.1f;
			if(time > 3f){
				break;
			}
		}
		
		MyDebug.Log("Relive!!! ");
		
		ResetMat();
		SetDefaultLayer();
		
		carDynamics.Relive();
		carDynamics.carController.Relive();
		
		// Cleared last, so Update starts checking again only after the dynamics and controller
		// have been revived.
		isDead = false;
	}
	
	public void OnBanana()
	{
		// Cancelling first means a second banana within 3 s starts the 3-second window over
		// instead of ending it early.
		CancelInvoke("CancelBanana");
		Wheel[] wheels = axles.allWheels;
		for(int i=0;i<wheels.Length;++i){
			wheels[i].banana = true;
		}
		
		Invoke("CancelBanana", 3f);
	}
	
	public void CancelBanana()
	{
		Wheel[] wheels = axles.allWheels;
		for(int i=0;i<wheels.Length;++i){
			wheels[i].banana = false;
		}
	}
	
	public void BlewUp()
	{
		if(isDead)
			return;
		
		MyDebug.Log(name + " is Blew UP!!");
		
		Vector3 lastPos = myTransform.position;
		
		character.SetActiveRecursively(false);
		
		// The ragdoll appears 0.3 units above the character, in the character's pose.
		rogdoll = Instantiate(rogdollPrefab, character.transform.position + new Vector3(0f, 0.3f, 0f), character.transform.rotation) as GameObject;
		rogdoll.SetActiveRecursively(true);
		
		SetLayer(LAYER_STEALTH);
		
		// Force 500000 from the kart's own position, radius 10, upward modifier 1.
		rigidbody.AddExplosionForce(500000f, transform.position, 10f, 1f);
		
		OnDead();
		
		// lastPos is taken before the explosion, so the respawn is placed from where the kart was
		// hit.
		StartCoroutine(BlewupReStart(lastPos));
	}
	
	IEnumerator BlewupReStart(Vector3 lastPos)
	{
		// The user's kart waits 4.5 s in total before the ragdoll is removed; an AI kart waits 1.5
		// s.
		if(carDynamics.carController.isUserControl)
			yield return new WaitForSeconds(3f);
		
		yield return new WaitForSeconds(1.5f);
		
		character.SetActiveRecursively(true);
		rogdoll.SetActiveRecursively(false);
		Destroy(rogdoll);
		
		Relive(lastPos);
	}
	
	//=====================
	// final dirver...
	//=====================
	public void OnEnterFinishZone()
	{
		if(finished)
			return;
		
		// Only an entry with curIdx on the last waypoint counts, so cutting into the finish zone
		// early adds no lap.
		if(curIdx != WayPointsMgr.Instance.wayPoints.Length - 1){
			MyDebug.Log("Not finished!");
			return;
		}
		
		// Ranks are taken while the kart still stands at the lap's end, for RecordResult.
		CarsManager.Instance.CheckCarsRank();
		// Tracking of the waypoints starts again from the first one for the next lap.
		curIdx = 0;
	
		// With round 0, curRound is 1; if GameManager reports lap 1 as not final, round becomes 1.
		int curRound = round + 1;		
		if(!GameManager.Instance.IsFinished(curRound)) {
			round = curRound;
			if(carDynamics.carController.isUserControl) {
				GameManager.Instance.CheckFinalLap(curRound);
			}
		} else {
			Finished();
		}
	}
	
	public void Finished()
	{
		MyDebug.Log("[Finished] " + name);
		
		// Stops Update and makes later finish-zone entries do nothing.
		finished = true;
		
		// race over, record result...
		RecordResult();
		
		carDynamics.carController.SmoothStopCar();
		
		StartCoroutine(CallFinish());
	}
	
	IEnumerator CallFinish()
	{
		// The user's kart tells GameManager one frame later, plus 1 s in Knockout mode.
		yield return new WaitForEndOfFrame();
		if(carDynamics.carController.isUserControl){
			if(GlobalData.gameType == GameType.Knockout){
				yield return new WaitForSeconds(1f);
			}
			GameManager.Instance.FinishedGame();
		}
	}
	
	public void Knockout()
	{		
		Finished();
		
		if(!carDynamics.carController.isUserControl){
			// Knocked-out AI karts are deactivated 3 s after they stop.
			Invoke("DisActive", 3f);	
		}
		
		MyDebug.Log("[Knockout] " + name + " is Knockout!");
	}
	
	void RecordResult()
	{
		RacingResultData result = new RacingResultData();
		
		result.carName = carName.ToString();
		result.characterName = GetDisplayName(characterName.ToString());
		// Timing and Coin modes always record rank 1; the other modes ask CarsManager.
		if(GlobalData.gameType == GameType.Timing || GlobalData.gameType == GameType.Coin){
			result.rank = 1;
		}else{
            result.rank = CarsManager.Instance.GetRank(this.gameObject);
		}
		if(GlobalData.gameType == GameType.Coin)
			result.ext = coinCollect;
		
		result.time = GameManager.Instance.GetRacingTime();
		result.isUser = carDynamics.carController.isUserControl;
		GameManager.Instance.RecordResult(result);
	}

	#region hit sound events
	public void OnHitObject(float strength) {
		// player sound
		if(carDynamics.carController.isUserControl) {
			Camera.main.SendMessage("OnHitObject");
			
			GetComponent<SoundController>().CollisionWithObject(strength);
		}
	}	
	#endregion
	
	#region handle skin mesh renderer manners
	
	public void SetTransparent()
	{
		if(isTransparent){
			return;
		}
		
		// On Low quality no material is swapped, and ResetMat makes the same check, so the two
		// stay matched.
		if(QualityManager.CurrentQuality == Quality.Low)
			return;
		
		isTransparent = true;
		
		Material body_invisible_m = PropsSystem.Instance.GetBodyInvisibleM();
		Material invisible_m = PropsSystem.Instance.GetInvisibleM();
		
		materials = new Material[renderers.Length];
		for(int i=0;i<renderers.Length;++i)
		{
			Renderer r = renderers[i];
			
			materials[i] = r.material;
			
			// Body renderers pass their colour and texture on to the shared invisible materials,
			// keeping the invisible material's alpha; the shared materials are changed in place.
			if(r.name.Contains("body")){ 							
				Color c = r.material.color;
				
				c.a = body_invisible_m.color.a;
				
				body_invisible_m.color = c;
				
				Texture tex = r.material.mainTexture;
				
				body_invisible_m.mainTexture = tex;
				invisible_m.mainTexture = tex;
				
				r.material = body_invisible_m;
				
			} else {
				r.material = invisible_m;
			}
		}
		
		if(character){
			CharacterAnimation ca = character.GetComponent<CharacterAnimation>();
			if(ca){
				ca.SetTransparent();
			}
		}
	}

	public Transform GetPlayerHead()
	{
		if(character) {
			CharacterAnimation ca = character.GetComponent<CharacterAnimation>();
			if(ca) {
				return ca.head;
			}
		}
		
		return null;
	}

	public void ResetMat()
	{
		if(!isTransparent){
			return;
		}
		
		if(QualityManager.CurrentQuality == Quality.Low)
			return;
		
		isTransparent = false;
		
		for(int i=0;i<renderers.Length;++i)
		{
			Renderer r = renderers[i];
			// Uses the array filled by the last SetTransparent, so renderers must not change in
			// between.
			r.material = materials[i];
		}
		
		if(character){
			CharacterAnimation ca = character.GetComponent<CharacterAnimation>();
			if(ca){
				ca.ResetMat();
			}
		}
	}

	#endregion
	
	#region  set transform by convenience...
	
	public void ResetTransformByLastPos(Vector3 lastPos)
	{
		Vector3 pos, dir;
		WayPointsMgr.Instance.GetNearestPointOnPath(curIdx, lastPos, out pos);
		
		WayPointsMgr.Instance.GetCurrentPathDir(curIdx, out dir);
		
		ResetTransform(ref pos, ref dir);
	}
	
	public void ResetTransformToPrePos()
	{
		Vector3 pos, dir;
		WayPointsMgr.Instance.GetPosition(WayPointsMgr.Instance.PreIdx(curIdx), out pos);
		
		// Position comes from the previous waypoint and direction from the next index's segment.
		WayPointsMgr.Instance.GetCurrentPathDir(WayPointsMgr.Instance.NextIdx(curIdx), out dir);
		
		ResetTransform(ref pos, ref dir);
	}
	
	public void ResetTransform(ref Vector3 pos, ref Vector3 dir){
		rigidbody.velocity = Vector3.zero;
		rigidbody.rotation = Quaternion.identity;
		
		Vector3 groudPos;
		// If the raycast misses, the waypoint at curIdx is used as the ground point.
		if(!GetGroundPos(pos, out groudPos))
		{
			Debug.LogError("NO Terrain Layer!!  : " + pos);
			WayPointsMgr.Instance.GetPosition(curIdx, out groudPos);
		}
		
		// The lift comes from carSetUp.distOverGround, not from this class's distOverGround field.
		myTransform.position = groudPos + new Vector3(0f, carSetUp.distOverGround, 0f);
		myTransform.rotation = Quaternion.LookRotation(dir);
	}
	
	public void ResetTransformToTargetPos()
	{
		Vector3 pos;
		WayPointsMgr.Instance.GetPosition(curIdx, out pos);
		
		// curIdx moves on before the direction is read, so the kart faces the segment after the
		// cliff point.
		curIdx = WayPointsMgr.Instance.NextIdx(curIdx);
		
		Vector3 dir;
		WayPointsMgr.Instance.GetCurrentPathDir(curIdx, out dir);
		
		ResetTransform(ref pos, ref dir);
	}
	
	#endregion
	
	#region get set par tools function...	
	public void SetLayer(string layerName)
	{
		int layer = LayerMask.NameToLayer(layerName);
        Collider[] ccs = gameObject.GetComponentsInChildren<Collider>();
        for (int i = 0; i < ccs.Length; ++i)
        {
			ccs[i].gameObject.layer = layer;
        }
	}
	
	public void SetDefaultLayer()
	{
		int layer = LayerMask.NameToLayer(LAYER_CAR);
        Collider[] ccs = gameObject.GetComponentsInChildren<Collider>();
        for (int i = 0; i < ccs.Length; ++i)
        {
			ccs[i].gameObject.layer = layer;
        }
	}
	public bool GetCurrentGroundPos(out Vector3 pos)
	{
		return GetGroundPos(myTransform.position, out pos);
	}
	
	public bool GetGroundPos(Vector3 position, out Vector3 pos)
	{
		Vector3 rayStart = position;
		// The ray starts 3 units up and reaches 20, so ground from 3 above to 17 below the point
		// is found.
		rayStart.y += 3f;
		if(Physics.Raycast(rayStart, Vector3.down, out hit, 20f, ground))
		{
			pos = hit.point;
			return true;
		}
		
		pos = Vector3.zero;
		return false;
	}

	public void GetPropType(out PropType type, out int num)
	{
		type = propsController.currentProp;
		num = propsController.numberOfProp;
	}

	#endregion
	
	#region fire...
	
	bool callBySpeedUp;
	
	ParticleSystem fire1PS;
	ParticleSystem fire2PS;
	public void EnableFire(bool speedUp = false)
	{
		// The particle systems are looked up on the first call and kept.
		if(fire1PS == null && fire1 != null) {
			fire1PS = fire1.GetComponent<ParticleSystem>();
		}
		
		if(fire2PS == null && fire2 != null) {
			fire2PS = fire2.GetComponent<ParticleSystem>();
		}
		
		if(fire1PS){
			fire1PS.Play();
		}
		if(fire2PS){
			fire2PS.Play();
		}
		
		if(speedUp){
			callBySpeedUp = true;
		}
	}
	
	public void DisableFire(bool speedUp = false)
	{
		// A speed-up call always stops the fire and releases it; other calls stop it only while no
		// speed-up holds it.
		if(speedUp || !callBySpeedUp){
			if(fire1PS){
				fire1PS.Stop();
			}
			if(fire2PS){
				fire2PS.Stop();
			}
		}
		
		if(speedUp){
			callBySpeedUp = false;
		}
	}
	
	public void DisableRenders()
	{
		// This local hides the field, so every child renderer is affected, not only the assigned
		// array.
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for(int i=0;i<renderers.Length;++i)
		{
			renderers[i].enabled = false;
		}
	}
	
	public void EnableRenders()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for(int i=0;i<renderers.Length;++i)
		{
			renderers[i].enabled = true;
		}
	}
	
	void DisActive()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	#endregion
}
