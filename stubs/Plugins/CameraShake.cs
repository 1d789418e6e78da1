// Stands in for Thinksquirrel's Camera Shake (Thinksquirrel.CShake.CameraShake). It keeps the shake
// settings the game sets and whether a shake runs; the picture is not moved (no rendering here).
using UnityEngine;

namespace Thinksquirrel.CShake
{
	public class CameraShake : MonoBehaviour
	{
		public enum ShakeType { CameraMatrix, LocalPosition }

		public ShakeType shakeType;
		public int numberOfShakes = 2;
		public Vector3 shakeAmount = Vector3.one;
		public float speed = 50f;
		public float decay = 0.2f;
		public bool isShaking;

		public void Shake() { isShaking = true; }

		public void Shake(ShakeType shakeType, int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float uiShakeModifier, bool multiplyByTimeScale)
		{
			isShaking = true;
		}

		public void CancelShake(float time) { isShaking = false; }
	}
}
