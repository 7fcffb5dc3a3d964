/*
 * Type test that reports whether a component is T or derives from it; null gives false.
 */
using UnityEngine;

namespace DG.Tweening{
	public static class DOTweenAnimationExtensions{
		public static bool IsSameOrSubclassOf<T>(this Component t){
			return t is T;
		}
	}
}
