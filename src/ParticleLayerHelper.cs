/*
 * Each time the object is enabled, applies the inspector-set sorting layer name and order to the
 * particle system's renderer.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleLayerHelper : MonoBehaviour
{
	public int sort_layer;
	public string layerName = "default";

	void OnEnable()
	{
		Renderer r = GetComponent<ParticleSystem>().GetComponent<Renderer>();
		r.sortingLayerName = layerName;
		r.sortingOrder = sort_layer;
	}
}
