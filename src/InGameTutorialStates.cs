using UnityEngine;

/// <summary>
/// The tutorial game's hints: Tutorial_Equipment's battle steps, which go on with taps.
/// </summary>
public class InGameTutorialStates : MonoBehaviour
{
	void Awake()
	{
		gameObject.AddComponent<Tutorial_Equipment>();
	}
}
