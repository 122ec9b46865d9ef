using UnityEngine;

/// <summary>
/// One mission's definition, a prefab under Resources: its text, password, time and camera angle,
/// the enemy positions, and the places of the doors, pickups, cameras, lasers, companions and
/// checkpoints that EnemySpawnManager moves into the scene.
/// </summary>
public class LevelSpawnDef : MonoBehaviour
{
	public Constants.CAMERA_ANGLE CameraAngle = Constants.CAMERA_ANGLE.DEFAULT;
	public string levelDescription = string.Empty;
	public string password = string.Empty;
	public int levelDuration = 60;

	/// <summary>
	/// Empty keeps each enemy prefab's own primary target.
	/// </summary>
	public string Target_Tag = string.Empty;
	public float runThreshold = 4.0f;

	public LevelPositionData[] positions = new LevelPositionData[0];
	public TextMesh[] TextOnWall = new TextMesh[0];
	public HintDesc[] PopUpDes = new HintDesc[0];

	public GameObject[] GuardDoors = new GameObject[0];
	public GameObject[] LockedDoors = new GameObject[0];
	public GameObject[] BlockedDoors = new GameObject[0];
	public GameObject[] Keys = new GameObject[0];
	public GameObject[] TimeBombs = new GameObject[0];
	public GameObject[] Gas_Cylinders = new GameObject[0];
	public Transform[] LaserFencePos = new Transform[0];
	public Transform[] CCTVCameraPos = new Transform[0];

	public Transform CardPosition;
	public Transform playerPosition;
	public Transform wifePosition;
	public Transform GirlFriendPosition;
	public Transform ComputerRoomPos;
	public Transform lockedDoor;
	public Transform initaL_check_pos;
	public Transform EscapeCheckPint;
	public Transform SafeArea;

	public bool isEscapeLevel;
	public bool ComputerRoomLevel;
	public bool MovingPartnerLevel;
	public bool initaL_check_point;
	public bool thirdCheckPoint;
	public bool isGrenadeLevel;
	public bool isGasCylinderLevel;
	public bool WeaponLevel;
	public bool CCTVFirstLevel;
	public bool FirstLaserLevel;
}
