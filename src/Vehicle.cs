/*
 * Runs the player truck. Awake ignores collisions between the Player and StreetCollider layers,
 * subscribes to level resets and starts a coroutine that adds distance driven to saved
 * preferences. Each frame, while the game is running or on the welcome screen, it points the arrow
 * at the level target and shows a progress bar when the truck is near. Collisions with new objects
 * use up an allowance taken from the truck's protection level, and the run is lost once none is
 * left. The activate, disable, setPosition and restart methods turn the kinematic flag on and off
 * for the engine and trailer bodies.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic;
using Trucks;
public class Vehicle : MonoBehaviour
{
	
	public int passengersCount;
	public int collisionAllowed;
	public GameObject engine;
	public GameObject arrow;
	public GameObject lookAt;
	public GameObject cameraFrontPosition;
	public SingleTruck truckObject;
	public Arcader arceder;
	public Levels.TruckTypes truckType;
	public Trucks.TruckTypes newTruckType;
	public GameObject trailer;
	public CharacterJoint trailerJoint;
	public List<GameObject> obstacles = new List<GameObject>();
	protected Vector3 initTruckPosition = new Vector3(-71.0f, 0.0f, 19.0f);
	protected Vector3 initTrailerPosition = new Vector3(-128.405f, 100.6f, 418.0192f);
	
	private CharacterJoint characterJoint;
	public int collisionCounter=0;
	private bool crash_safe_mode;
	
	
	void Awake(){	
	    Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("StreetCollider"));
		// OnDestroy removes this handler; that works because a new delegate with the same target
		// and method compares equal to the stored one.
		GameController.OnResetLevel+=new GameController.ResetLevel(OnRestart);
		StartCoroutine(checkDistance());
		
		// When no engine is assigned, it falls back to this object, and later code reads
		// engine.rigidbody.
		if(engine == null){
			engine = this.gameObject;
		}	
		if(ScreenController.getInstance().currentMode.difficulty == Modes.ModeTypes.HARD){
			NGUITools.SetActive(arrow, false);
		}else{
			NGUITools.SetActive(arrow, true);
		}

	}
	
	void OnRestart(){
		passengersCount = 0;
		collisionAllowed = truckObject.protectionLevel;
		
	}
	
	void OnDestroy(){
		GameController.OnResetLevel-=new GameController.ResetLevel(OnRestart);
	}
	
	void Update(){
		if(GameController.getInstance().getStatus() == GameController.status.RUNNING || GameController.getInstance().getStatus() == GameController.status.WELCOME){
			arrow.transform.LookAt(GameController.getInstance().currentLevel.GetPosition());
			// Inside 20 units the bar value is 8.5/distance: 17 gives 0.5 and 8.5 gives 1.0, and
			// anything closer gives more than 1.
			float distance = Vector3.Distance(GameController.getInstance().currentLevel.GetColliderPosition(), engine.transform.position);
			if(distance < 20){
				GameUIController.getInstance().SetProgressBar(8.5f/distance);
			}else{
				GameUIController.getInstance().HideProgressBar();
			}
				
		}
	}
	/// <summary>
	/// Zero marks that no position has been recorded yet, so the first coroutine tick only records
	/// the position.
	/// </summary>
	private Vector3 lastPosition = Vector3.zero;
	public void activate()
	{
		// Engine level 2 gives a power multiplier of 2.0, and handling level 3 gives a steering
		// angle of 50 degrees.
		engine.GetComponent<Drivetrain>().powerMultiplier = (1f + truckObject.engineLevel * 0.5f);

		engine.GetComponent<Axles>().frontAxle.maxSteeringAngle = 35 + truckObject.handlingLevel*5 ;
		collisionAllowed = truckObject.protectionLevel;
		engine.rigidbody.isKinematic = false;
		if(trailer != null){
			trailer.rigidbody.isKinematic = false;
		}
	}
	
	
	public void disable(){
		engine.rigidbody.isKinematic = true;
		if(trailer != null){
				trailer.rigidbody.isKinematic = true;
		}
	}
	
	/// <summary>
	/// Detaches the trailer joint, resets the rotations and the engine and trailer local positions,
	/// reattaches the joint with its anchor, then moves this root object; both bodies are left
	/// kinematic.
	/// </summary>
	public void setPosition(Vector3 pos){
		if(trailer != null){
			trailerJoint.connectedBody = null;
		}	
	
		
		engine.rigidbody.isKinematic = true;
		engine.transform.rotation = Quaternion.identity;
		if(trailer != null){
			engine.transform.localPosition = Vector3.zero;
			trailer.rigidbody.isKinematic = true;		
			trailerJoint.connectedBody  = engine.rigidbody;
			trailerJoint.connectedAnchor = new Vector3(0.0f,0.0f,-0.5f);
			trailer.transform.localPosition = Vector3.zero;
			trailer.transform.rotation = Quaternion.identity;
		}
		
		this.gameObject.transform.position = pos;
		
	}
	
	/// <summary>
	/// The engine ends up kinematic here, so activate has to run before physics moves it again.
	/// </summary>
	public void restart(){
		engine.rigidbody.isKinematic = false;
		engine.rigidbody.velocity = Vector3.zero;
		engine.rigidbody.angularVelocity = Vector3.zero;
		engine.rigidbody.isKinematic = true;
		
		engine.transform.rotation = Quaternion.identity;
		engine.GetComponent<Drivetrain>().StartEngine();
		if(trailer != null){
			trailer.rigidbody.isKinematic = true;					
			trailer.transform.rotation = Quaternion.identity;
		}	
		
		collisionAllowed = truckObject.protectionLevel;
		// Untagging lets these objects count as new collisions again after a restart.
		foreach(GameObject obj in obstacles){
			obj.tag = "Untagged";
		}
		obstacles.Clear();
		collisionCounter=0;
	}
	
	
	public void stopEngine(){
		this.engine.GetComponent<Drivetrain>().StopEngine();
	}	
	
	void OnTiggerEnter(Collider col){
		Debug.Log(col.gameObject.name);
	}
	/// <summary>
	/// The allowance counts down from the protection level. With 2, the first two new objects bring
	/// it to 1 and then 0, and the third loses the run.
	/// </summary>
	void OnCollisionEnter(Collision col){
		Debug.Log(col.gameObject);
		Debug.Log("COL");
		MGAIController aicontr = col.gameObject.GetComponent<MGAIController>();
		if(aicontr == null && col.gameObject.transform.parent != null)
			aicontr = col.gameObject.transform.parent.GetComponent<MGAIController>();
		
		if(aicontr != null)
			aicontr.Stop();
		Debug.Log(col);
		// Repeated hits on an object already tagged are ignored.
		if(col.gameObject.tag != "Obstacle_Done"){
			col.gameObject.tag = "Obstacle_Done";
			obstacles.Add(col.gameObject);
			GameUIController.getInstance().ShowCrashIcon();
			if(collisionAllowed <= 0){
				GameController.getInstance().changeStatus(GameController.status.LOST_COLLISION);
			}else{
				collisionAllowed --;
			}
		}
	}
	
	private IEnumerator checkDistance(){
		while(true){
			// Every 5 seconds it adds the straight-line distance since the last tick, so curved
			// paths are undercounted.
			yield return new WaitForSeconds(5);
			if(lastPosition != Vector3.zero){
				float distance = Vector3.Distance(lastPosition,this.transform.position);
				if(PlayerPrefs.HasKey("truck_distance")){
					PlayerPrefs.SetFloat("truck_distance",distance + PlayerPrefs.GetFloat("truck_distance"));
				}else{
					PlayerPrefs.SetFloat("truck_distance",distance);
				}
				
				TruckerAchievements.updateAchievements("distance");
			}
			lastPosition = this.transform.position;
		}
	}
}
