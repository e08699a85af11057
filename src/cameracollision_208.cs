/*
 * Orbits a camera around a target each LateUpdate, at a distance that the scroll wheel sets and
 * that raycasts shorten near obstacles. wantedDistance is the distance the player chose, clamped
 * to the scroll limits. distance is the one actually used. It eases toward wantedDistance when the
 * diagonal and down probes are clear and the rear ray finds nothing, or when the wanted distance
 * is shorter. With Fire1 held, mouse motion adds to the current yaw and pitch, and the camera is
 * then placed behind the target and turned to face it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class cameracollision_208 : MonoBehaviour
{
	public Transform target;

	public float distance = 8f;

	public float wantedDistance;

	public float height = 2f;

	public float heightDamping = 2f;

	public float rotationDamping = 3f;

	public int scrollSpeed = 3;

	public int scrollMinLimit = 1;

	public int scrollMaxLimit = 10;

	public float xSpeed = 2;

	public float ySpeed = 2;

	private bool clearBehind = true;

	public float rearClearance = 3f;

	private bool clearDown = true;

	public float downClearance = 0.3f;

	private bool allClear = true;

	public float clearRange = 0.4f;

	private float x;

	private float y;

	public virtual void Start()
	{
		// Seeds the wanted distance from the inspector value, so the camera does not ease toward
		// some other distance on the first frame.
		wantedDistance = distance;
	}

	public virtual void LateUpdate()
	{
		// Early out if we don't have a target
		if (!target)
		{
			return;
		}
		wantedDistance -= Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;
		wantedDistance = Mathf.Clamp(wantedDistance, scrollMinLimit, scrollMaxLimit);
		RaycastHit rearHit;
		RaycastHit leftHit;
		RaycastHit rightHit;
		RaycastHit floorHit;
		// The floor probe reaches 0.3 past downClearance. A floor hit closer than downClearance
		// eases distance toward distance times the ratio; with downClearance 0.3, a hit at 0.15
		// eases toward half the current distance.
		if (Physics.Raycast(transform.position, -Vector3.up, out floorHit, downClearance + 0.3f))
		{
			if (floorHit.distance < downClearance)
			{
				distance = Mathf.Lerp(distance, distance * (floorHit.distance / downClearance), Time.deltaTime * scrollSpeed);
			}
			clearDown = false;
		}
		else
		{
			clearDown = true;
		}
		if (Physics.Raycast(transform.position, transform.TransformDirection(-Vector3.right), out leftHit, clearRange))
		{
			if (leftHit.distance < 0.2f)
			{
				distance = Mathf.Lerp(distance, scrollMinLimit, Time.deltaTime * scrollSpeed);
			}
			allClear = false;
		}
		else
		{
			allClear = true;
		}
		if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.right), out rightHit, clearRange))
		{
			if (rightHit.distance < 0.2f)
			{
				distance = Mathf.Lerp(distance, scrollMinLimit, Time.deltaTime * scrollSpeed);
			}
			allClear = false;
		}
		else
		{
			allClear = true;
		}
		// allClear ends up false if any of these diagonal or downward probes hits within
		// clearRange, and true otherwise.
		bool hitBackRight = Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(1, 0, -1)), clearRange);
		bool hitBackLeft = Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(-1, 0, -1)), clearRange);
		bool hitBackRightDown = Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(1, -1, -1)), clearRange);
		bool hitBackLeftDown = Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(-1, -1, -1)), clearRange);
		bool hitDown = Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0, -1, 0)), clearRange);
		if (hitBackRight || hitBackLeft || hitBackRightDown || hitBackLeftDown || hitDown)
		{
			allClear = false;
		}
		else
		{
			allClear = true;
		}
		// The rear ray runs backward from the target and reaches rearClearance past the current
		// distance. A hit nearer than distance snaps the camera 0.5 in front of it; for example,
		// distance 8 with a hit at 5 gives 4.5.
		if (Physics.Raycast(target.position, transform.TransformDirection(-Vector3.forward), out rearHit, distance + rearClearance) && allClear)
		{
			Debug.DrawRay(target.position, transform.TransformDirection(-Vector3.forward) * (distance + rearClearance), Color.yellow);
			if (rearHit.distance < distance)
			{
				distance = rearHit.distance - 0.5f;
			}
			else if ((distance < wantedDistance) && clearDown)
			{
				distance = Mathf.Lerp(distance, rearHit.distance - 0.1f, Time.deltaTime * scrollSpeed);
			}
			clearBehind = false;
		}
		else
		{
			clearBehind = true;
		}
		// && binds before ||, so easing toward a shorter wanted distance goes ahead even when
		// something is behind or beside the camera.
		if (clearBehind && allClear || wantedDistance < distance)
		{
			distance = Mathf.Lerp(distance, wantedDistance, Time.deltaTime * scrollSpeed);
		}
		// Yaw and pitch are read back from the camera's current rotation, so mouse input adds to
		// whatever orientation it already has.
		x = transform.eulerAngles.y;
		y = transform.eulerAngles.x;
		if (Input.GetButton("Fire1"))
		{
			x += Input.GetAxis("Mouse X") * xSpeed;
			y -= Input.GetAxis("Mouse Y") * ySpeed;
		}
		// Calculate the rotation as a Quaternion
		Quaternion quaternion = Quaternion.EulerAngles(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, 0f);
		// Quaternion.EulerAngles takes radians, hence the Deg2Rad conversion. The offset places
		// the camera distance units behind the target along the rotated back axis.
		transform.position = quaternion * new Vector3(0f, 0f, -distance) + target.position;
		if (!clearDown)
		{
			// floorHit is filled only when clearDown is false. This keeps the camera at least
			// 0.1 above that floor point.
			Vector3 position = transform.position;
			position.y = Mathf.Clamp(transform.position.y, floorHit.point.y + 0.1f, float.PositiveInfinity);
			transform.position = position;
		}
		transform.LookAt(target);
	}
	
}
