/*
 * Manages the six hero preview models of the hero-selection menu. Start creates them under
 * objParentHero, putting the chosen hero and objYingZi at v3PosRole and the rest at v3PosIdle.
 * ChangeCharacter fades out the old hero and schedules ChangeCharacter_ on a timer, which swaps
 * positions, plays the show animation and calls ResetName. A call made before the timer fires
 * replaces the pending one. LinkNameRender installs the hiding-rate delegate on every model, or
 * keeps it for Start if the models are not built yet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectHeroRoot : MonoBehaviour {
    
    public GameObject objParentHero;
    PlayerManager[] playerManager;
    public GameObject objRoleUi;
    public GameObject objCamera;
    public GameObject objYingZi;

    /// <summary>
    /// The shown hero stands at v3PosRole; v3PosIdle, 10 units along x, holds the models that are
    /// not shown.
    /// </summary>
    Vector3 v3PosRole = new Vector3(0, -0.1f, -1.3f);
    Vector3 v3PosIdle = new Vector3(10, -0.1f, -1.3f);
    Vector3 v3PosBack = new Vector3(0, -0f, -2);
    Quaternion rotateRole = Quaternion.identity;
    Vector3 v3ScaleRole = new Vector3(1.08f, 1.08f, 1.08f);
    Vector3 v3Pos_Qingjia = new Vector3(-1f, 0, -1.3f);
    /// <summary>
    /// The quaternion (0, sin 22.5°, 0, cos 22.5°) is a 45° turn about Y, because a quaternion
    /// holds half the angle.
    /// </summary>
    Quaternion rotateQingjia = new Quaternion(0, Mathf.Sin(22.5f / 180 * Mathf.PI), 0, Mathf.Cos(22.5f / 180 * Mathf.PI));
    Vector3 v3Scale_Qingjia = new Vector3(1.2f, 1.2f, 1.2f);

    Vector3 v3Camera = new Vector3(0f, 3f, 12f);
    /// <summary>
    /// Id of the pending swap timer, -1 when there is none. iIndexOld_needingMove is the hero that
    /// was standing when that timer was first set.
    /// </summary>
    int iTimeCounterIndex = -1;
    int iIndexOld_needingMove = -1;
    public float fChangeCharacterDelay = 0.5f;

    public float fTimeIconMove = 0.5f;
    public float fTimeWaitYingHua = 0.2f;
    public float fTimeHalfShow = 0.4f;

	// Use this for initialization
	void Start () {
        int iLength = 6;
        objCamera.transform.localPosition = v3Camera;

        playerManager = new PlayerManager[iLength];
        string strModelname = "Hero";
        for (int i = 0; i < playerManager.Length; i++)
        {
            strModelname = "Hero";
            // The model name is Hero followed by the model index of the role at position i.
            strModelname+=GodBLL.GetModelIndex(GodBLL.GetTypeName(i));
            
            GameObject originalPrefab = Resources.Load("Prefabs/Hero/" + strModelname) as GameObject;
            if (originalPrefab)
            {
                GameObject myPlayerObject = (GameObject)Instantiate(originalPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                myPlayerObject.transform.parent = objParentHero.transform;
                myPlayerObject.name = strModelname;

                // Only the currently chosen role starts in view, together with objYingZi.
                if (i == GodBLL.GetTypeName(GodBLL.roleType))
                {
                    myPlayerObject.transform.localPosition = v3PosRole;
                    objYingZi.transform.localPosition = v3PosRole;
                }
                else
                {
                    myPlayerObject.transform.localPosition = v3PosIdle;
                }
                myPlayerObject.transform.localRotation = rotateRole;
                myPlayerObject.transform.localScale = v3ScaleRole;

                myPlayerObject.GetComponent<Rigidbody>().useGravity = false;
                myPlayerObject.GetComponent<PlayerCamera>().enabled = false;
                myPlayerObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX |
                        RigidbodyConstraints.FreezeRotationY |
                        RigidbodyConstraints.FreezeRotationZ;
                playerManager[i] = myPlayerObject.GetComponent<PlayerManager>();
                playerManager[i].isLoadInGame = false;
                playerManager[i].fRunSpeed_Cur = 0;
                playerManager[i].ShowStart();
                playerManager[i].AnimatorIdle();

                // Applies a delegate that LinkNameRender stored before Start ran, without
                // replacing one already set.
                if(playerManager[i].GetComponent<PlayerMaterial>().UseHiddingRate==null)
                {
                    playerManager[i].GetComponent<PlayerMaterial>().UseHiddingRate = tmpFunc;
                }
            }
        }

        // The show animation plays only for entry type 0 from DouShi; otherwise the button's click
        // action runs.
        if(GodBLL.ins.iTypeEnterView == 0 && GodBLL.viewButtom == Enum_viewButtom.DouShi)
        {
            StartCoroutine(ShowAction());
        }
        else
        {
            if (GodBLL.ins != null && GodBLL.ins.button_cs != null)
            {
                GodBLL.ins.button_cs.ClickButton();
            }
        }        
	}

    /// <summary>
    /// Places hero k at x = -2k, in the back row at z -2 or the front row at z -1.3; for example, k
    /// 2 gives x -4.
    /// </summary>
    void SetHeroPos(int k, Transform t_hero, bool isBack)
    {
        if (isBack)
        {
            t_hero.localPosition = new Vector3(k * -2, 0, -2);
        }
        else
        {
            t_hero.localPosition = new Vector3(k * -2, -0.1f, -1.3f);
        }
    }

    void SetYingZiPos(bool isBack)
    {
        if (isBack)
        {
            objYingZi.transform.localPosition = new Vector3(0, -0.1f, -2.35f);
        }
        else
        {
            objYingZi.transform.localPosition = new Vector3(0, -0.1f, -1.3f);
        }
    }

    /// <summary>
    /// Plays the show animation of the role in GodBLL.roleType; the index is read after the 0.5 s
    /// wait, not when the coroutine starts.
    /// </summary>
    IEnumerator ShowAction()
    {
        yield return new WaitForSeconds(0.5f);
        int kkk = GodBLL.GetTypeName(GodBLL.roleType);
        if (kkk < playerManager.Length && playerManager[kkk] != null)
        {
            playerManager[kkk].AnimatorHeroShow();
        }
    }

    public void SetActionIdle(int index)
    {
        if (playerManager != null && index < playerManager.Length && playerManager[index] != null)
        {
            playerManager[index].AnimatorIdle();
        }
    }

    /// <summary>
    /// The coroutine is started on GodBLL.ins, so it belongs to that object.
    /// </summary>
    public void ChangeRoleAction()
    {
        int index = GodBLL.GetTypeName(GodBLL.roleType);
        if (index < playerManager.Length && playerManager[index] != null)
        {
            playerManager[index].AnimatorIdle();
            GodBLL.ins.StartCoroutine(ShowAction());
        }
    }

    /// <summary>
    /// The selected type goes to idle and then to show; every other model is set idle.
    /// </summary>
    public void ChangeRoleAction(RoleData.RoleType type)
    {
        int index = GodBLL.GetTypeName(type);
        for (int i = 0; i < playerManager.Length; i++)
        {
            if (index == i && playerManager[index] != null)
            {
                playerManager[index].AnimatorIdle();
                GodBLL.ins.StartCoroutine(ShowAction());
            }
            else
            {
                SetActionIdle(i);
            }
        }

    }

    public delegate void delegate_ResetName(int i);
	PlayerMaterial.delegate_UseHiddingRate tmpFunc;
	delegate_ResetName ResetName;
	/// <summary>
	/// Fades the old model now and swaps the models after fChangeCharacterDelay.
	/// </summary>
	public void ChangeCharacter(int indexOld,int indexNew)
	{
		Transform transEffect2 = ObjectManager.LoadPrefab("SelectHero", "Effect_SelectRole_2");
		transEffect2.parent = objParentHero.transform;
		transEffect2.localPosition = new Vector3(1, -1, 0);
		transEffect2.localRotation = Quaternion.identity;

		if(playerManager[indexOld].GetComponent<PlayerMaterial>()!=null)
		{
			playerManager[indexOld].GetComponent<PlayerMaterial>().WaitAndHalfHide(0.2f, fTimeWaitYingHua, fChangeCharacterDelay);
		}

		List<object> liData = new List<object> ();
		liData.Add (indexOld);
		liData.Add (indexNew);

		// A pending swap is cancelled and replaced, but the old index from the first call is kept,
		// since that model is still standing. Example: 0 to 1, then 1 to 2 before the timer fires:
		// model 0 is moved away and model 2 shown, while model 1 never moved in.
		if (iTimeCounterIndex != -1) 
        {
			TimeCounter.ClearTimeData (iTimeCounterIndex);
		}
        else
        {
			iIndexOld_needingMove = indexOld;
		}
		iTimeCounterIndex = TimeCounter.AddTimeData (fChangeCharacterDelay, new TimeData.TimeOut(ChangeCharacter_), liData, false);
	}

	/// <summary>
	/// Fades the selected model, but moves it and the shadow object to the idle spot at once.
	/// </summary>
	public void ShowNoCharacter()
	{
		int index = GodBLL.GetTypeName (GodBLL.roleType);
		if (playerManager != null && playerManager [index] != null && playerManager [index].GetComponent<PlayerMaterial> () != null) {
			playerManager [index].GetComponent<PlayerMaterial> ().WaitAndHalfHide (0.2f, fTimeWaitYingHua, fChangeCharacterDelay);

            playerManager[index].transform.localPosition = v3PosIdle;
            SetActionIdle(index);
		}
        objYingZi.transform.localPosition = v3PosIdle;
	}

	/// <summary>
	/// Returns the selected model to its standing position, color, rotation, scale and menu model,
	/// fading it in over fTimeHalfShow.
	/// </summary>
	public void ReShowCharacter()
	{
		int index = GodBLL.GetTypeName (GodBLL.roleType);
		if (playerManager != null && playerManager [index] != null) {
            playerManager[index].transform.localPosition = v3PosRole;
            if (playerManager[index].GetComponent<PlayerMaterial>() != null)
            {
                playerManager[index].GetComponent<PlayerMaterial>().RestoreColor();
			}

			playerManager [index].GetComponent<PlayerMaterial> ().HalfHide (0.2f, 1, fTimeHalfShow);

			objYingZi.transform.localPosition = v3PosRole;

			playerManager [index].transform.localRotation = rotateRole;
			playerManager [index].transform.localScale = v3ScaleRole;
			playerManager [index].ChangePlayerModel_MainMenu (true);
		}
	}

    /// <summary>
    /// Shows the selected hero at the left spot, turned 45° and enlarged, while objYingZi goes to
    /// the idle position.
    /// </summary>
    public void ShowQingjia()
    {
        int index = GodBLL.GetTypeName(GodBLL.roleType);

        playerManager[index].transform.localPosition = v3Pos_Qingjia;
        objYingZi.transform.localPosition = v3PosIdle;

        playerManager[index].transform.localRotation = rotateQingjia;
        playerManager[index].transform.localScale = v3Scale_Qingjia;
        playerManager[index].ChangePlayerModel_MainMenu(false);
        playerManager[index].AnimatorIdleQing();
		
    }

    public void UnlockHero()
    {
        GameObject originalPrefab = Resources.Load("Prefabs/Effect/Jiesuo") as GameObject;

        GameObject objEffect = (GameObject)Instantiate(originalPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        objEffect.transform.parent = objParentHero.transform;
        objEffect.transform.localPosition = v3PosRole;
    }

	/// <summary>
	/// Timer callback carrying indexOld and indexNew. The model moved away is
	/// iIndexOld_needingMove, not indexOld, so a replaced timer still clears the hero that was
	/// standing.
	/// </summary>
	void ChangeCharacter_(List<object> something)
	{
		int indexOld = (int)something[0];
		int indexNew = (int)something[1];

        playerManager[iIndexOld_needingMove].transform.localPosition = v3PosIdle;
        SetActionIdle(iIndexOld_needingMove);

		// Uses GodBLL.roleType, not indexNew, to pick the hero that plays the show animation.
		ChangeRoleAction ();

        playerManager[indexNew].transform.localPosition = v3PosRole;
		objYingZi.transform.localPosition = v3PosRole;

        // Cleared so that the next ChangeCharacter records a new old index.
        iTimeCounterIndex = -1;

		if (playerManager[iIndexOld_needingMove].GetComponent<PlayerMaterial>() != null)
        {
            playerManager[iIndexOld_needingMove].GetComponent<PlayerMaterial>().RestoreColor();
		}

		if (playerManager[indexNew].GetComponent<PlayerMaterial>() != null)
		{
            playerManager[indexNew].GetComponent<PlayerMaterial>().RestoreColor();
		}

        playerManager[indexNew].GetComponent<PlayerMaterial>().HalfHide(0.2f, 1, fTimeHalfShow);

		if (ResetName != null) {
			ResetName(indexNew);
		}
	}

	/// <summary>
	/// Without braces, the for loop is the whole if body. With the models built, the delegate goes
	/// to each one; otherwise it waits in tmpFunc for Start.
	/// </summary>
	public void LinkNameRender(PlayerMaterial.delegate_UseHiddingRate theFunc, delegate_ResetName funcSetName)
	{
		if(playerManager!=null)
			for(int i=0; i<playerManager.Length; ++i)
		{
			playerManager[i].GetComponent<PlayerMaterial>().UseHiddingRate = theFunc;
		}
		else
		{
			tmpFunc = theFunc;
		}
		ResetName = funcSetName;
	}

	public bool IsMyHeroStand(Transform transHero)
	{
		// A squared distance below 0.00001, about 0.003 units, counts as standing at v3PosRole.
		if ((transHero.localPosition - v3PosRole).sqrMagnitude < 0.00001f) {
			return true;
		}
		return false;
	}
}
