/*
 * Spawns a copy of the prefab whenever InstantiateInstance is called.
 */
using UnityEngine;

public class InstantiatePrefab : MonoBehaviour {

	public GameObject prefab;

	public void InstantiateInstance(){
		Instantiate(prefab);
	}
}
