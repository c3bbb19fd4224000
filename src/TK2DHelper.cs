using UnityEngine;
using System.Collections;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// tk2d helpers: a sprite's skin (its collection's materials) swapped for another weapon's, and the
/// battle camera switched on or off.
/// </summary>
public class TK2DHelper : Immortal<TK2DHelper>
{
	private TK2DCameraSwitch m_CameraSwitch = TK2DCameraSwitch.OFF;

	/// <summary>
	/// Gives the animator's sprite the skin of the weapon's collection (TK2D/Weapon/{pc}{weapon}).
	/// </summary>
	public static tk2dSpriteAnimator SwitchSpriteCollection(tk2dSpriteAnimator animator, string changedName, string pcName)
	{
		tk2dSpriteCollectionData changed = Resources.Load(string.Format(TK2DResourcesPath.WeaponPath, pcName, changedName), typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
		return SwitchSpriteCollection(animator, changed, pcName, changedName);
	}

	/// <summary>
	/// The sprite draws with the changed collection's materials (its atlas); null when there is no
	/// animator or collection.
	/// </summary>
	public static tk2dSpriteAnimator SwitchSpriteCollection(tk2dSpriteAnimator animator, tk2dSpriteCollectionData changed, string currentName, string changedName)
	{
		if (animator == null || changed == null)
		{
			return null;
		}
		animator.GetComponent<tk2dSprite>().Collection.materialInsts = changed.materialInsts;
		return animator;
	}

	public void TK2DCameraController(TK2DCameraSwitch cameraSwitch, float delay)
	{
		StartCoroutine(CameraSwitchRoutine(cameraSwitch, delay));
	}

	IEnumerator CameraSwitchRoutine(TK2DCameraSwitch cameraSwitch, float delay)
	{
		yield return new WaitForSeconds(delay);
		m_CameraSwitch = cameraSwitch;
	}
}
