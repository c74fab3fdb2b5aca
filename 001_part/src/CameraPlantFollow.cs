/*
 * Moves the camera smoothly toward each position reported by the plant generation feedback
 * channel, keeping its own z and adding a fixed offset. Each report stops any running move and
 * starts a new one from the current position. Once the surface is reached, the surface follower is
 * detached from its parent first.
 */
using System.Collections;
using System.Collections.Generic;
using Framework.Runtime;
using UnityEngine;

// ReSharper disable once CheckNamespace


public class CameraPlantFollow : MonoBehaviour
{
	
	[SerializeField]
	private GameObject envirementSurfaceFollower;
	
	[SerializeField]
	private PlantGenerationFeedbackChannel plantGenerationFeedbackChannel;

	[SerializeField]
	private float secondToMoveToLook;

	[SerializeField] 
	private Vector2 offset;

	private Vector3 lookPosition;

	private Coroutine followRoutine;

	private Camera camera;

	private void Awake()
	{
		camera = GetComponent<Camera>();
	}

	private void OnEnable() {
		plantGenerationFeedbackChannel.onGenerateNewSectionMiddlePosition += OnNewPlant;
		plantGenerationFeedbackChannel.onGenerateLastPlant += OnLastPlant;
	}

	private void OnDisable() {
		plantGenerationFeedbackChannel.onGenerateNewSectionMiddlePosition -= OnNewPlant;
		plantGenerationFeedbackChannel.onGenerateLastPlant -= OnLastPlant;
	}

	private void OnNewPlant(Vector2 newPosition) {
		UnhookEnvIfOnSurface();
		
		GotoPosition(newPosition);
	}

	private void OnLastPlant(Vector2 newPosition) {
		camera.fieldOfView = 75;
		
		UnhookEnvIfOnSurface();
		
		GotoPosition(newPosition);
	}
	
	private void UnhookEnvIfOnSurface() {
		if (!LevelContainer.instance.reachedTheSurface) {
			return;
		}
		
		envirementSurfaceFollower.transform.parent = null;
	}
	
	private void GotoPosition(Vector2 newPosition) {
		// Vector2 casts give z of zero, so z comes only from the camera; e.g. position (3,5),
		// offset (0,2), camera z -10 gives (3,7,-10).
		lookPosition = (Vector3)newPosition + Vector3.forward * transform.position.z + (Vector3)offset;
		
		// Without this stop, two coroutines would write the position at once.
		if (followRoutine != null) {
			StopCoroutine(followRoutine);
		}

		followRoutine = StartCoroutine(MoveToLookPosition());
	}

	private IEnumerator MoveToLookPosition()
	{
		Vector3 oldPosition = transform.position;
		
		// If secondToMoveToLook is zero or negative, the loop never runs and the camera moves there
		// at once.
		for (float timeAccumulation = 0; timeAccumulation < secondToMoveToLook; timeAccumulation += Time.deltaTime)
		{
			float t = timeAccumulation / secondToMoveToLook;
			transform.position = Vector3.Lerp(oldPosition, lookPosition, t);

			yield return null;
		}

		// The loop's last step uses t below 1, so this snaps exactly onto the target.
		transform.position = lookPosition;
	}
}
