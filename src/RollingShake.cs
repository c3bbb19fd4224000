using UnityEngine;
using System.Collections;

/// <summary>
/// A rocking shake: each delta swings back past the start by revertShakeScaling of itself.
/// </summary>
public class RollingShake : ObjectShakeBase
{
	public float revertShakeScaling = 0.5f;
	public bool isRevertBasePos = false;

	IEnumerator RollingShakeRoutine()
	{
		int deltaXCount = GETShakeDeltasX.Count;

		for (int i = 0; i < deltaXCount; i++)
		{
			GETDeltaX = GETShakeDeltasX[i] * GETShakeMuliply;
			yield return new WaitForSeconds(GETShakeDelay);

			GETDeltaX = -GETDeltaX * revertShakeScaling;
			yield return new WaitForSeconds(GETShakeDelay);

			if (isLoopShake == true)
			{
				i = ResetShake(deltaXCount, i);
			}
		}
		if (isRevertBasePos == true)
		{
			GETDeltaX = 0.0f;
		}
		isShake = false;
	}
}
