/*
 * Draws a 200x200 compass in the bottom-left corner while the player is in the Normal state. The
 * needle is turned by the horizontal angle between the camera's facing and the direction to
 * destinationTransform.
 */
using UnityEngine;

public class Compass : MonoBehaviour 
{
		public Texture2D compass;
		public Texture2D needle;
		public float angle;

		//targeting
		public Transform destinationTransform;
		public Transform mainCamera;

		
		void OnGUI() {
			
			if (Player.Instance.currState != Player.State.Normal)
				return;
			
			Rect pos = new Rect(0,Screen.height-200, 200,200);
			GUI.DrawTexture(pos, compass);

			CalcAngle();
			// RotateAroundPivot changes GUI.matrix, so the face is drawn first and only the needle
			// turns.
			GUIUtility.RotateAroundPivot(angle, new Vector2(pos.x+pos.width/2,pos.y+pos.height/2));
			GUI.DrawTexture(pos, needle);
		}
		void CalcAngle() {
		    if(!mainCamera) {
				mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
			}
			Vector3 mainCameraPosition = mainCamera.position;
			Vector3 vectorTowardsDestination = destinationTransform.position - mainCameraPosition;
			
			Vector3 pointingDirection = mainCamera.forward;
			// Zeroing y keeps height differences out of the angle, so eulerAngles.y gives a turn
			// about the vertical axis from 0 to 360 degrees.
			vectorTowardsDestination.y = 0;
			pointingDirection.y = 0;
			
			Quaternion dirBetween = Quaternion.FromToRotation(pointingDirection, vectorTowardsDestination);
			
			angle = dirBetween.eulerAngles.y;
		}
}
