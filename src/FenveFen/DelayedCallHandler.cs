/*
 * Runs callbacks after a delay in seconds, using coroutines on one persistent MonoBehaviour
 * reached through the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace FenveFen
{
	public class DelayedCallHandler : MonoBehaviour
	{
		public static DelayedCallHandler Instance;

		void Awake()
		{
			// The first instance survives scene loads, and any later one destroys its own
			// GameObject.
			if (Instance == null)
			{
				Instance = this;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Debug.LogWarning("Not allowed multiple instances of DelayedCallHandler");
				Destroy(gameObject);
			}
		}

		public void DelayedCall(Action callback, float t)
		{
			StartCoroutine(WaitAndExecute(callback, t));
		}

		IEnumerator WaitAndExecute(Action callback, float t)
		{
			yield return new WaitForSeconds(t);
			callback();
		}

	}
}
