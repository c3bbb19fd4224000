using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shakes its object sideways: a subclass's "{ClassName}Routine" coroutine sets the current delta,
/// and the object sits that far from where it was when the shake started.
/// </summary>
public class ObjectShakeBase : MonoBehaviour
{
	private List<float> m_ShakeDeltasX = new List<float>() { 10f, -10f, 6f, -6f, 3f, -3f };
	private float m_ShakeMuliply = 1f;
	private float m_ShakeDelay = 0.05f;
	private float m_DeltaX = 0f;
	private Vector3 m_BasePos;

	public bool isLoopShake = false;
	public bool isShake = false;

	public List<float> GETShakeDeltasX
	{
		get { return m_ShakeDeltasX; }
	}

	public float GETShakeMuliply
	{
		get { return m_ShakeMuliply; }
	}

	public float GETShakeDelay
	{
		get { return m_ShakeDelay; }
	}

	public float SETShakeDelay
	{
		set { m_ShakeDelay = value; }
	}

	public float GETDeltaX
	{
		get { return m_DeltaX; }
		set
		{
			m_DeltaX = value;
			transform.localPosition = m_BasePos + Vector3.right * m_DeltaX;
		}
	}

	/// <summary>
	/// Index for the next pass of a looping shake: back before the first delta after the last.
	/// </summary>
	public int ResetShake(int count, int i)
	{
		return i >= count - 1 ? -1 : i;
	}

	public void StartShake(ObjectShakeBase shake, bool loop)
	{
		if (!isShake)
		{
			m_BasePos = transform.localPosition;
		}
		isLoopShake = loop;
		isShake = true;
		shake.StartCoroutine(shake.GetType().Name + "Routine");
	}

	public void AllStopShake()
	{
		StopAllCoroutines();
		isLoopShake = false;
		isShake = false;
		GETDeltaX = 0.0f;
	}
}
