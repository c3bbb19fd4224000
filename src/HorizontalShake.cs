/*
 * Walks the base class's list of horizontal shake deltas, setting each one times the multiplier as
 * the current X offset for one delay period. When the loop ends it sets the offset to zero and
 * clears the shake flag.
 */
using UnityEngine;
using System.Collections;

public class HorizontalShake : ObjectShakeBase
{

    /// <summary>
    /// 위치이동 적용 루틴
    /// </summary>
    /// <returns></returns>
    IEnumerator HorizontalShakeRoutine()
    {
        int deltaXCount = GETShakeDeltasX.Count;

        for (int i = 0; i < deltaXCount; i++)
        {
            GETDeltaX = GETShakeDeltasX[i] * GETShakeMuliply;
            yield return new WaitForSeconds(GETShakeDelay);

            if (isLoopShake == true)
            {
                // While looping is on, the index is passed through ResetShake with the list
                // length, so the walk can keep going instead of ending.
                i = ResetShake(deltaXCount, i);
            }
        }
        GETDeltaX = 0.0f;
        isShake = false;
    }
}
