/*
 * Each LateUpdate reads the touch horizontal axis, adds it to a yaw angle and sets this
 * transform's rotation, while the pivot and camera offsets ease toward their configured values.
 * The view-check helpers cast rays both ways between a candidate camera position and the player's
 * mid-height to see whether a solid collider blocks the line.
 */
using UnityEngine;
[RequireComponent(typeof(CapsuleCollider))]
public class screenRotation : MonoBehaviour {
	
	public Transform player;

	public Vector3 pivotOffset = new Vector3(0.0f,  1f, 0.0f);
	public Vector3 camOffset = new Vector3(0.0f, 0.7f, -3.0f);
	public float smooth = 10f;

	//pivot stuff
	public Vector3 aimPivotOffset = new Vector3(0.0f, 1.7f, -0.3f);
	public Vector3 aimCamOffset = new Vector3(0.8f, 0f, -1.0f);

	public float horizontalAimingSpeed = 40f;
	public float verticalAimingSpeed = 40f;
	public float angleH = 0;
	public float angleV = 0;
	public float maxVerticalAngle = 30f;
	public float flyMaxVerticalAngle = 60f;
	public float minVerticalAngle = -60f;
	public float mouseSensitivity = 0.3f;

	public float sprintFOV = 100f;

	private Transform cam;
	private Vector3 relCameraPos;
	private float relCameraPosMag;

	private Vector3 smoothPivotOffset;
	private Vector3 smoothCamOffset;
	private Vector3 targetPivotOffset;
	private Vector3 targetCamOffset;


	private float defaultFOV;
	private float targetFOV;
	public float horizontalMovementValue;

	void Awake()
	{
		cam = transform;

		relCameraPos = transform.position - player.position;
		// Ray length for the view checks: the camera-to-player distance at Awake minus 0.5, so a
		// distance of 3.5 gives 3. player must be assigned before Awake runs.
		relCameraPosMag = relCameraPos.magnitude - 0.5f;

		smoothPivotOffset = pivotOffset;
		smoothCamOffset = camOffset;
	}

	void LateUpdate()
	{
		// The clamp caps turning at horizontalAimingSpeed degrees per second; for example, input 1
		// × 40 × 0.02 s adds 0.8 degrees.
		horizontalMovementValue = Mathf.Clamp(
			                          CnControls.CnInputManager.GetAxis ("Horizontal_Touch"),
			                          -1f, 
			                          1f
		                          );
		angleH = angleH + (horizontalMovementValue * horizontalAimingSpeed * Time.deltaTime);
		// Rotation is set absolutely from angleH each frame. The camera turns by the negated
		// angle, while the aim rotation uses the positive angle.
		Quaternion camYRotation = Quaternion.Euler(0, -angleH, 0);
		Quaternion aimRotation = Quaternion.Euler(0, angleH, 0);
		cam.rotation =  camYRotation;
		
		targetPivotOffset = pivotOffset;
		targetCamOffset = camOffset;

		Vector3 baseTempPosition = player.position + aimRotation * targetPivotOffset;
		Vector3 noCollisionOffset = targetCamOffset;
		// Steps z from the offset's z toward 0 by 0.5; with z = -3 the loop ends with
		// noCollisionOffset.z at 0.
		for (float zOffset = targetCamOffset.z; zOffset <= 0; zOffset += 0.5f) {
			noCollisionOffset.z = zOffset;
		}
		// Each frame covers the fraction smooth × deltaTime of the remaining gap, for example 10 ×
		// 0.02 = 0.2. Lerp clamps this to 1, so a long frame snaps to the target.
		smoothPivotOffset = Vector3.Lerp(smoothPivotOffset, targetPivotOffset, smooth * Time.deltaTime);
		smoothCamOffset = Vector3.Lerp(smoothCamOffset, targetCamOffset, smooth * Time.deltaTime);
	}

	bool DoubleViewingPosCheck(Vector3 checkPos)
	{
		// The focus point is half of the player's capsule height above its position; the player
		// must carry a CapsuleCollider.
		float playerFocusHeight = player.GetComponent<CapsuleCollider>().height * 0.5f;
		return ViewingPosCheck (checkPos, playerFocusHeight) && ReverseViewingPosCheck (checkPos, playerFocusHeight);
	}

	bool ViewingPosCheck (Vector3 checkPos, float deltaPlayerHeight)
	{
		RaycastHit hit;
		// Casts from the candidate toward the focus point, up to relCameraPosMag. Any non-trigger
		// hit other than the player counts as blocked.
		if (Physics.Raycast(checkPos, player.position + Vector3.up * deltaPlayerHeight - checkPos, out hit, relCameraPosMag))
		{
			if(hit.transform != player && !hit.transform.GetComponent<Collider>().isTrigger)
			return false;
		}
		return true;
	}

	bool ReverseViewingPosCheck(Vector3 checkPos, float deltaPlayerHeight)
	{   
		RaycastHit hit;
		// Reverse cast from the focus point toward the candidate; hits on the player or on this
		// object are ignored.
		if (Physics.Raycast(player.position + Vector3.up * deltaPlayerHeight, checkPos - player.position, out hit, relCameraPosMag))
		{
			if(hit.transform != player && hit.transform != transform && !hit.transform.GetComponent<Collider>().isTrigger)
			return false;
		}
		return true;
	}
	

	void OnGUI()
	{
		
	}
}
