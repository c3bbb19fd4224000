using UnityEngine;

/// <summary>
/// The playing character on its prefab.
/// </summary>
public class PCBehavior : MonoBehaviour
{
	public enum PCActionState
	{
		None,
		Idle,
	}

	private Vector3 m_PCOriginalPos;
	private PCActionState m_ActionState = PCActionState.None;

	public Vector3 GETPCOriginalPos
	{
		get { return m_PCOriginalPos; }
		set { m_PCOriginalPos = value; }
	}

	/// <summary>
	/// Where the character stands: its position on the ground line (y 0).
	/// </summary>
	public Vector3 GroundPosition
	{
		get { return new Vector3(transform.position.x, 0f, transform.position.z); }
	}

	private void InitActionState()
	{
		m_ActionState = PCActionState.Idle;
	}

	/// <summary>
	/// LEVEL_MAX: the character goes to level 30. BACK_TO_GAME: the character is revived and play
	/// goes on.
	/// </summary>
	public void PayResult(bool result)
	{
		if (!result)
		{
			Debug.Log("pay fail");
			return;
		}
		if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.LEVEL_MAX)
		{
			Singleton<PlayerAccountManager>.instance.CharacterLevel = 30;
		}
		else if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.BACK_TO_GAME)
		{
			InitActionState();
			Time.timeScale = 1f;
		}
	}
}
