/*
 * Each LateUpdate places the camera behind the target's yaw at a set distance. Yaw and height ease
 * toward the target's values, then the camera aims at the target. LateUpdate runs after the target
 * has moved in Update.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	public float distance = 10f;

	public float height = 5f;

	public float heightDamping = 2f;

	public float rotationDamping = 3f;

	public virtual void LateUpdate()
	{
		if (!target)
			return;
		float wantedRotationAngle;
		wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight;
		wantedHeight = target.position.y + height;
		float currentRotationAngle;
		currentRotationAngle = transform.eulerAngles.y;
		float currentHeight;
		currentHeight = transform.position.y;
		// LerpAngle wraps at 360 degrees. A damping of 3 at a deltaTime of 0.02 closes 6% of the
		// gap each frame.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation;
		currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		transform.position = target.position;
		// Steps back along the eased yaw on the horizontal plane only.
		transform.position = transform.position - currentRotation * Vector3.forward * distance;
		Vector3 newPosition = transform.position;
		// Replaces the height with the eased absolute height.
		newPosition.y = currentHeight;
		transform.position = newPosition;
		transform.LookAt(target);
	}
}
