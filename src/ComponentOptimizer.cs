/*
 * Pauses the listed components and objects while offscreen. Everything starts disabled, is
 * switched on when a renderer on this object becomes visible to any camera, and is switched off
 * when no camera sees it.
 */
using UnityEngine;

public class ComponentOptimizer : MonoBehaviour {

	public MonoBehaviour[] components;
    public GameObject[] objs;

	void Awake ()
    {
        foreach (MonoBehaviour mono in components)
            mono.enabled = false;
        foreach (GameObject obj in objs)
            obj.SetActive(false);
    }

    void OnBecameInvisible()
    {
        foreach (MonoBehaviour mono in components)
            mono.enabled = false;
        foreach (GameObject obj in objs)
            obj.SetActive(false);
    }

    void OnBecameVisible()
    {
        foreach (MonoBehaviour mono in components)
            mono.enabled = true;
        foreach (GameObject obj in objs)
            obj.SetActive(true);
    }
}
