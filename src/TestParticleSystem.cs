/*
 * Spawns copies of the pooled "bianshen" effect and returns a copy to the "Effect" pool once its
 * particle system has stopped. The "New" button spawns another copy on demand.
 */
using UnityEngine;
using PathologicalGames;

public class TestParticleSystem : MonoBehaviour 
{
	public ParticleSystem ps1;
	
	// Use this for initialization
	void Start () 
	{
		if(!ps1)
		{
			Transform prefab = PoolManager.Pools["Effect"].prefabs["bianshen"];
			Transform clone = PoolManager.Pools["Effect"].Spawn(prefab);
			clone.name = prefab.name;
		}
	}
	
	/// <summary>
	/// With ps1 set, this checks once a second and despawns itself once ps1 stops. Without ps1,
	/// both Start and this hook spawn a further copy.
	/// </summary>
	void OnSpawned()
	{
		if (ps1)
		{
			InvokeRepeating("CheckedPlayModel", 0, 1f);
		}
		else
		{
			Transform prefab = PoolManager.Pools["Effect"].prefabs["bianshen"];
			Transform clone = PoolManager.Pools["Effect"].Spawn(prefab);
			clone.name = prefab.name;
		}
		
	}
	
	private void CheckedPlayModel()
	{
		if(ps1.isStopped)
		{
			CancelInvoke();
			PoolManager.Pools["Effect"].Despawn(transform);
		}
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(100, 100, 100, 70), "New"))
		{
			Transform prefab = PoolManager.Pools["Effect"].prefabs["bianshen"];
			Transform clone = PoolManager.Pools["Effect"].Spawn(prefab);
			clone.name = prefab.name;
		}
	}
}
