/*
 * Fades the alpha of the listed objects' materials toward a target rate, optionally after a wait,
 * and reports each step to UseHiddingRate. Update acts only when MainMenuBLL's hero-stand check
 * accepts this transform. RestoreColor makes everything opaque again and cancels any wait or fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerMaterial : MonoBehaviour {

	public List<GameObject> materials;
	bool bHalfHide = false;
	float fHiddingAim;
	float fHiddingSpeed;
	float fHiddingRate;
	bool bWaiting = false;
	float fTimeWaited;
	float fTimeNeedingWait;
	float fHiddingRateCur;
	public delegate void delegate_UseHiddingRate(float fHiddingRateCur);
	public delegate_UseHiddingRate UseHiddingRate;
	// Use this for initialization
	void Start () {
		RestoreColor();
	}
	public List<GameObject> materials_NeedChange;
	public List<Texture> textures_G;
	public void ChangeMaterialsToG()
	{
		// A size mismatch is only logged; the loop still runs over the textures_G count.
		if(textures_G.Count != materials_NeedChange.Count)
		{
			Debug.LogError("非常错误的问题.");
		}
		for(int i=0; i<textures_G.Count; ++i)
		{
			materials_NeedChange[i].renderer.material.mainTexture = textures_G[i];		
		}
	}
	private void HalfHide(float fHiddingAimRate, float fHiddingTime)
	{
		bHalfHide = true;
		fHiddingAim = fHiddingAimRate;
		
		//总共要下降的
		fHiddingSpeed = (fHiddingRateCur-fHiddingAim)/fHiddingTime;
		if(Mathf.Abs(fHiddingSpeed) < 0.0001)
		{
			RestoreColor();
		}
	}
	public void HalfHide(float fNewRateCur, float fHiddingAimRate, float fHiddingTime)
	{
		fHiddingRateCur = fNewRateCur;
		HalfHide(fHiddingAimRate, fHiddingTime);
	}
	public void WaitAndHalfHide(float fHiddingAimRate, float fTimeWait, float fHiddingTime)
	{
		bWaiting = true;
		fTimeWaited = 0;
		fTimeNeedingWait = fTimeWait;
		// The fade is given the total time minus the wait, so the wait plus the fade together last
		// fHiddingTime.
		HalfHide(fHiddingAimRate, fHiddingTime - fTimeWait);
	}
	// Update is called once per frame
	void Update () {
		if(!MainMenuBLL.ins.heroRoot_3D.IsMyHeroStand(transform))
			return;
		if(bWaiting)
		{
			fTimeWaited += Time.deltaTime;
			if(fTimeWaited > fTimeNeedingWait)
			{
				bWaiting = false;
			}	
		}
		else if(bHalfHide)
		{
			fHiddingRateCur -= fHiddingSpeed * Time.deltaTime;
			// Clamps in the direction of travel so the rate never passes the target.
			if(fHiddingSpeed > 0)
			{
				if(fHiddingRateCur < fHiddingAim)
				{
					fHiddingRateCur = fHiddingAim;
				}
			}
			else
			{
				if(fHiddingRateCur > fHiddingAim)
				{
					fHiddingRateCur = fHiddingAim;
				}
			}
			foreach(GameObject go in materials)
			{
				go.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, fHiddingRateCur);
			}
			if(UseHiddingRate != null)
			{
				UseHiddingRate(fHiddingRateCur);
			}
		}
		
	}
	
	public void RestoreColor()
	{
		bHalfHide = false;
		bWaiting = false;
		fHiddingRateCur = 1.0f;
		foreach(GameObject go in materials)
		{
			go.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
	}
}
