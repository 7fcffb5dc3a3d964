/*
 * Spawns a copy of each listed object during Awake.
 */
using UnityEngine;

public class MainSceneLoader : MonoBehaviour {

	public GameObject[] main_scene_objs;

	void Awake () {

		foreach(GameObject obj in main_scene_objs){
			Instantiate(obj);
		}
	}
}
