// Stand-in for Standard Assets' Blur image effect (UnityStandardAssets.ImageEffects.Blur): holds the values the game sets.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour
	{
		public int iterations = 3;
		public float blurSpread = 0.6f;
	}
}
