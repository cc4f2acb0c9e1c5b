/*
 * Moves an object through the transforms in t in a loop, turning toward each target and optionally
 * pausing on arrival. It saves position, rotation and target index so it resumes where it left off
 * after a reload. Its persistence ID is built from the starting pose captured in Awake, so the ID
 * stays stable after the object has moved.
 */
using System.Linq;
using UnityEngine;
using KeyTool;

public class MovingObject : GameBehaviourPersistent
{
	
// VARIABLES ===========================================================================
	public float moveSpeed = 1.0f;
	public float turnSpeed = 10.0f;
	
	protected Transform myTransform;
	public Transform[] t;
	protected int currentIndex = 0;
	protected Vector3 dir;
	
	protected static string PROP_POS  = "Pos";
	protected static string PROP_ROT  = "Rot";
	protected static string PROP_INDEX = "index";
	
	protected Vector3 posStart;
	protected Quaternion rotStart;
	public float timePause = 0;
	private float timeUnpaused = 0;
	
// INITIALIZATION ======================================================================
	void Awake()
	{
		myTransform = transform;
		posStart = myTransform.position;
		rotStart = myTransform.rotation;
		ID = generateID();
		
		GameMgr.registerGameBehaviour(this);
	}
	
	/// <summary>
	/// The pose is formatted to one decimal, so a start position of (1.23, 0, 4.56) contributes
	/// "(1.2, 0.0, 4.6)" to the ID.
	/// </summary>
	public override string generateID() {
		string id = GameBehaviourPersistent.ID_PREFIX
			+Application.loadedLevelName+"_"
			+gameObject.name+"_"
			+posStart.ToString("F1")+"_"
			+rotStart.ToString("F1");
		return id;
	}
	
	public override void onGameInit(GameBehaviour.InitLevel initlevel) {
		if (initlevel == GameBehaviour.InitLevel.THREE) {
			Debug.Log ("game init moving object");
			if (hasDataTable()) {
				DataTable data = getDataTable();
				myTransform.position = data.getVector3(PROP_POS);
				// Rotation is stored as Euler angles and rebuilt here, and a missing index falls
				// back to the first target.
				myTransform.rotation = Quaternion.Euler(data.getVector3(PROP_ROT));
				currentIndex = data.getInt(MovingObject.PROP_INDEX, 0);
				Debug.Log("Restore moving object index: "+currentIndex);
			}
		}
	}
	
	public override void onGameSave() {
		DataTable data = getDataTable();
		data.setVector3(PROP_POS, myTransform.position);
		data.setVector3(PROP_ROT, myTransform.rotation.eulerAngles);
		data.setInt(PROP_INDEX, currentIndex);
		Debug.Log("Save moving object index: "+currentIndex);
	}
	
	void Update() {
		dir = t[currentIndex].position - myTransform.position;
		
		if (Time.time > timeUnpaused) {
			// The step uses deltaTime capped at 0.2 seconds: at moveSpeed 1, a 0.5 second frame
			// moves 0.2 units, not 0.5.
			myTransform.position += dir.normalized * moveSpeed * Mathf.Min(0.2f, Time.deltaTime);
			
			if (turnSpeed > 0) {
				myTransform.rotation= Quaternion.Slerp(
					myTransform.rotation,
					Quaternion.LookRotation(dir),
					Time.deltaTime * turnSpeed
					);
			}
			
			// Within 0.05 units of the target, the index advances and wraps from the last
			// transform back to 0. A positive timePause then holds movement until Time.time passes
			// timeUnpaused.
			if (Vector3.Distance(myTransform.position, t[currentIndex].position) < 0.05f) {
				currentIndex++;
				if (currentIndex >= t.Length) currentIndex = 0;
				if (timePause > 0) {
					timeUnpaused = Time.time + timePause;
				}
			}
		}
	}
}
