/*
 * Pressing Space, Return or the left mouse button makes the assigned PixelCamera switch to its
 * next shader.
 */
using PixelCamera;
using UnityEngine;

namespace PixelCamera.Examples
{
	public class ExampleController : MonoBehaviour
	{
		[SerializeField]
		private PixelCamera pixelCamera;

		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonDown(0))
			{
				pixelCamera.CycleUsedShader();
			}
		}
	}
}
