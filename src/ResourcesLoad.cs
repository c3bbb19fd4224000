/*
 * Builds an in-game scene in stages spread over several frames, then removes itself.
 * ResourcesLoadAll starts the AllResourceLoad coroutine. The coroutine resets play state, creates
 * manager objects and a tutorial object when needed, and loads prefab groups by game mode. It then
 * spawns the selected character and weapon and retextures the weapon for the first equipped item.
 * Last, it tunes an attack effect's clip speed, places the camera and fires a UI action for the
 * mode. When done it unloads unused assets, runs garbage collection and destroys its own component
 * and GameObject, so the next access to instance builds a new loader.
 */
using UnityEngine;
using System.Collections;

using DRARITECGLOBAL_COMMON;
using Random = UnityEngine.Random;

public sealed class ResourcesLoad : MonoBehaviour
{
	#region Instance
	private static ResourcesLoad inst;
	
	/// <summary>
	/// Creates a GameObject named "ResourcesLoad" holding this component when none exists. After
	/// the loader destroys itself, Unity's null check treats the destroyed reference as null, so a
	/// new one is made here.
	/// </summary>
	public static ResourcesLoad instance{
		get {
			if(inst == null) inst = new GameObject("ResourcesLoad", typeof(ResourcesLoad)).GetComponent<ResourcesLoad>();
			return inst;
		}
	}
	#endregion
	

	/// <summary>
	/// Any component of that name already on the object is destroyed before a new one is added, so
	/// the object ends up with a freshly added component. The object is returned, but callers here
	/// ignore it.
	/// </summary>
	private GameObject SetAddComponentResource(GameObject go, string addComponentName)
    {
		if(go.GetComponent(addComponentName)) {
			Destroy(go.GetComponent(addComponentName));
		}
        go.AddComponent(addComponentName);
		return go;
	}

    /// <summary>
    /// Passes the path, optional parent group and position straight to ResourceManager.LoadPrefap
    /// and returns whatever it gives back.
    /// </summary>
    private GameObject SetPrefabResource(string loadResourcePath, GameObject group = null, Vector3 Pos = default(Vector3))
    {
        return Immortal<ResourceManager>.instance.LoadPrefap(loadResourcePath, group, Pos);
    }

	public void ResourcesLoadAll()
	{
        
		StartCoroutine(AllResourceLoad());
	}

	/// <summary>
	/// A tutorial object is made when isTutorial is true, or in chapter 0 outside Infinity mode;
	/// any existing one found by name is destroyed first. CustomTimeManager is created fresh on
	/// each call, while Physics2DManager replaces any active one and survives scene loads. Infinity
	/// mode skips LockOnEffectInfo and MapManager.
	/// </summary>
	private void CreateGameObjects(bool isTutorial)
    {

        #region Tutorial
        if (isTutorial)
        {
            if (GameObject.Find("InGameTutorialGo")) Destroy(GameObject.Find("InGameTutorialGo"));
            GameObject inGameTutorialGo = new GameObject("InGameTutorialGo");
            inGameTutorialGo.AddComponent<InGameTutorialStates>();
        }
        else if (Singleton<DataManager>.instance.Chapter == 0 && Singleton<DataManager>.instance.GETGameMode != GameMode.Infinity)
        {
            if (GameObject.Find("InGameTutorialGo")) Destroy(GameObject.Find("InGameTutorialGo"));
            GameObject inGameTutorialGo = new GameObject("InGameTutorialGo");
            inGameTutorialGo.AddComponent<InGameTutorialStates>();
        }
        
        #endregion

		GameObject customTimeObj = new GameObject("CustomTimeManager");
        if (GameObject.Find("Physics2DManager")) Destroy(GameObject.Find("Physics2DManager"));
        GameObject phsy2DObj = new GameObject("Physics2DManager");
        DontDestroyOnLoad(phsy2DObj);

		SetAddComponentResource(customTimeObj, "CustomTimeManager");
        SetAddComponentResource(phsy2DObj, "Physics2DManager");

		if(Singleton<DataManager>.instance.GETGameMode != DRARITECGLOBAL_COMMON.GameMode.Infinity )
        {
		    SetAddComponentResource(new GameObject("LockOnEffectInfo"), "LockOnEffectInfo");
		    SetAddComponentResource(new GameObject("MapManager"), "MapManager");

        }
	}

	/// <summary>
	/// ITEMGroup always loads. Normal mode, and any mode other than Infinity through the default
	/// label, loads barricade and NPC groups. Infinity loads its manager instead. The effect, event
	/// and PC groups follow in every mode.
	/// </summary>
	private void CreatePrefabResources()
    {

		SetPrefabResource(PublicResourcesPath.PUBLICGroupPath + "ITEMGroup");

        switch (Singleton<DataManager>.instance.GETGameMode)
        {
            case DRARITECGLOBAL_COMMON.GameMode.Normal:
            default:
                {
                    SetPrefabResource(PublicResourcesPath.PUBLICGroupPath + "BARRICADEGroup");
                    SetPrefabResource(PublicResourcesPath.PUBLICGroupPath + "NPCGroup");
                }
		        break;
			
            case DRARITECGLOBAL_COMMON.GameMode.Infinity:
                {
                    SetPrefabResource(PublicResourcesPath.PUBLICManagerPath + "InfinityManager");
                }
				break;
		}

		SetPrefabResource(PublicResourcesPath.PUBLICManagerPath + "EffectManager");

		SetPrefabResource(PublicResourcesPath.PUBLICGroupPath + "EVENTGroup");		

		SetPrefabResource(PublicResourcesPath.PUBLICGroupPath + "PCGroup");
	}

    /// <summary>
    /// Only the kuwan character has an effect to retexture. Its charge attack effect is switched to
    /// the sprite collection named for the new weapon and this character. The other listed
    /// characters do nothing here.
    /// </summary>
    private void CreatePCEffectChange(string chageWeaponName, string selectPCName)
    {
        switch (Singleton<PlayerAccountManager>.instance.selectChar)
        {
            case PlayerCharacterType.joun:
                break;
            case PlayerCharacterType.jangbi:
                break;
            case PlayerCharacterType.kuwan:
                {
                    GameObject EFKuwanwooEffect = Immortal<EffectManager>.instance.GetEffect("PC_KuwanwooChargeAttack");
                    TK2DHelper.SwitchSpriteCollection(EFKuwanwooEffect.GetComponent<tk2dSpriteAnimator>(), chageWeaponName, selectPCName);
                }
                break;
            case PlayerCharacterType.Dong:
                break;
        }

    }

	private IEnumerator AllResourceLoad()
	{
        #region CreateGameObjects

        // Play state is reset before any objects are made. An end-of-frame yield after each stage
        // spreads the work over several frames.
        Immortal<InGamePlayManager>.instance.GameSwitchReset();

        CreateGameObjects(Immortal<InGamePlayManager>.instance.GETIsTutorial);
        Immortal<UtilManager>.instance.GameBackGroundFlowStop();
        yield return new WaitForEndOfFrame();
        
        #endregion
        
        #region CreatePrefabResources

        CreatePrefabResources();
        Immortal<UtilManager>.instance.GameBackGroundFlowStop();
        yield return new WaitForEndOfFrame();
        
        #endregion
        
        #region SelectedPC Setting

		string selectedPcName = Singleton<PlayerAccountManager>.instance.SelectCharSpriteName;
            // Lowercases the third character by replacing every occurrence of it. Example:
            // "XYAbcA" becomes "XYabca". A name shorter than three characters throws here.
            selectedPcName = selectedPcName.Replace (selectedPcName[2], selectedPcName.ToLower()[2]);
		string selectedPcPath = TK2DResourcesPath.CharacterPCPath + selectedPcName;
		
	    GameObject PC = SetPrefabResource(
		                                  selectedPcPath,
		                                  Singleton<Groups>.instance.GETPCGroup,
		                                  Vector3.right * 0f+
                                          Vector3.up * 5 /*At creation, the place not to double-over*/
		                                  );
		yield return new WaitForEndOfFrame();

        // Every material instance of the character's sprite collection gets the BlendVertexColor
        // shader from Resources. ForceBuild then rebuilds the sprite.
        Shader tk2dBlendVertexShader = Resources.Load("BlendVertexColor", typeof(Shader)) as Shader;
        tk2dSprite pcSpriteComponent = PC.GetComponent<tk2dSprite>();
        if (pcSpriteComponent != null)
        {
            if (pcSpriteComponent.Collection.materialInsts != null)
            {
                for (int i = 0; i < pcSpriteComponent.Collection.materialInsts.Length; i++)
                {
                    pcSpriteComponent.Collection.materialInsts[i].shader = tk2dBlendVertexShader;
                }
            }
        }

        pcSpriteComponent.ForceBuild();

        Resources.UnloadUnusedAssets();
        
        // The weapon prefab path is the character path plus "Weapon", and the new weapon is passed
        // the character object as its group.
        GameObject PCWeapon = SetPrefabResource(
		                                        selectedPcPath + "Weapon",
		                                        PC
		                                        );
		yield return new WaitForEndOfFrame();
	    
		
		// Derives the current weapon name from the weapon's collection name. It removes the
		// character name, then the collection suffix. Example: "jounHologramCollection_80size"
		// becomes "HologramCollection_80size" and then "Hologram". At low quality,
		// "jounHologramCollection" becomes "Hologram".
		string erasePcNameFromEquipCollection 
            = PCWeapon.GetComponent<tk2dSprite>().Collection.name.Replace(selectedPcName, string.Empty); //"joun"
	    string eraseCollectionNameFromEquipCollection = string.Empty;
		
        if(Singleton<DataManager>.instance.GETGameQuality == GameQuality.Low)
        {
            eraseCollectionNameFromEquipCollection = erasePcNameFromEquipCollection.Replace("Collection", string.Empty);
        }
        else
        {
            // Contains is case-sensitive: names with lowercase "80size" drop that suffix, and any
            // other name is assumed to end in "Collection_80Size".
            if (erasePcNameFromEquipCollection.Contains("80size") == true)
            {
                eraseCollectionNameFromEquipCollection = erasePcNameFromEquipCollection.Replace("Collection_80size", string.Empty);
            }
            else
            {
                eraseCollectionNameFromEquipCollection = erasePcNameFromEquipCollection.Replace("Collection_80Size", string.Empty);
            }
        }

	    string pcCurrentWeaponName = eraseCollectionNameFromEquipCollection; //Hologram //HelmetF //Default
	    // The new weapon name comes from the first equipped item after UtilManager.SubGap. The
	    // load path below uses the item's raw name instead.
	    string pcChangedWeaponName = Singleton<EquipItemManager>.instance[0].name; //Fork
        pcChangedWeaponName = UtilManager.SubGap(pcChangedWeaponName);
		string pcWeaPonPth = string.Empty;

		// Both quality levels format the same path; only non-low quality appends "_80size".
		if(Singleton<DataManager>.instance.GETGameQuality == GameQuality.Low)
        {
            pcWeaPonPth = string.Format(TK2DResourcesPath.WeaponPath, selectedPcName, Singleton<EquipItemManager>.instance[0].name);
        }
        else
        {
            pcWeaPonPth = string.Format(TK2DResourcesPath.WeaponPath, selectedPcName, Singleton<EquipItemManager>.instance[0].name);
            pcWeaPonPth += "_80size";
        }
	    
	    GameObject CollectionData = Immortal<ResourceManager>.instance.LoadPrefap(pcWeaPonPth); 
        
		tk2dSpriteCollectionData changeWeaponData 
            = CollectionData.GetComponent<tk2dSpriteCollectionData>(); 

        // Switches the weapon animator from the current name to the new one using the loaded
        // collection data. Whether an animator comes back decides which message is sent below.
        tk2dSpriteAnimator weaponAnimator
            = TK2DHelper.SwitchSpriteCollection(
                                                PCWeapon.GetComponent<tk2dSpriteAnimator>(),
                                                changeWeaponData,
                                                pcCurrentWeaponName,
                                                pcChangedWeaponName
                                                );

        CreatePCEffectChange(pcChangedWeaponName, selectedPcName);


        yield return new WaitForEndOfFrame();

        // DontRequireReceiver means no error is raised when the weapon has no matching handler.
        if (weaponAnimator) {
            PCWeapon.SendMessage("SetAnimationEvent", weaponAnimator, SendMessageOptions.DontRequireReceiver);
        } else {
            PCWeapon.SendMessage("SetAnimationisNULLEvent", weaponAnimator, SendMessageOptions.DontRequireReceiver);
        }

        yield return new WaitForEndOfFrame();

        SetPrefabResource(TK2DResourcesPath.TK2DPath + "tk2dCamera");

        GameObject pcEffect = Immortal<EffectManager>.instance.GetEffect("PC_ATTACTEFFECT");
        tk2dSpriteAnimator pcEffectAnimator = pcEffect.GetComponent<tk2dSpriteAnimator>();

        if (pcEffectAnimator != null)
        {
            tk2dSpriteAnimation pcEffectLibrary = pcEffectAnimator.Library;
            if (pcEffectLibrary != null)
            {
                tk2dSpriteAnimationClip[] pcEffectClips = pcEffectLibrary.clips;
                if (pcEffectClips != null)
                {
                    // Only the first clip whose name contains "Cut" (set to 32 fps) or "Punch"
                    // (set to 35 fps) is changed, because the loop breaks on the first match.
                    for (int i = 0; i < pcEffectClips.Length; i++ )
                    {
                        if (pcEffectClips[i].name.Contains("Cut"))
                        {
                            pcEffectClips[i].fps = 32f;
                            break;
                        }
                        else if (pcEffectClips[i].name.Contains("Punch"))
                        {
                            pcEffectClips[i].fps = 35f;
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        // Waits two seconds of scaled time before reading the player's ground position.
        yield return new WaitForSeconds(2.0f);
        
        #region tk2dCamera
        
        Immortal<InGamePlayManager>.instance.GetPlayer.GETPCOriginalPos
            = Immortal<InGamePlayManager>.instance.GetPlayer.GroundPosition;
		//set PC original pos

		UtilManager.CallFunctionFromTarget(PC, "InitActionState");		
		// The camera is switched off in every mode. Infinity then turns it back on and sends
		// ACTION_INFINITY, and all other modes send ACTION_NEXT.
		Immortal<TK2DHelper>.instance.TK2DCameraController(TK2DCameraSwitch.OFF, 0.0f);

        switch(Singleton<DataManager>.instance.GETGameMode)
        {
            case GameMode.Infinity:
            {
                Immortal<TK2DHelper>.instance.TK2DCameraController(TK2DCameraSwitch.ON, 0.0f);
				Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_INFINITY);
            }
            break;
            case GameMode.Normal:
            {
                Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
            }
            break;
            default:
            {
                Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
            }
            break;
        }

        yield return new WaitForSeconds(1.0f);
        
        #endregion

        // After a final one-second wait, frees unused assets, forces a collection and destroys
        // both the component and its GameObject.
        Resources.UnloadUnusedAssets(); 
		System.GC.Collect();
		Destroy(inst);
        Destroy(gameObject);
	}
}
