/*
 * Picks the camera's orthographic size and one of two blur objects at startup, based on the main
 * camera's aspect ratio.
 */
using UnityEngine;
using FenveFen;
using DG.Tweening;
using UnityEngine.UI;

	public class BackroundBlurController : MonoBehaviour
	{
		public float aspectSizeFullHD;
		public float aspectSize4to3;
		public GameObject blurFullHD;
		public GameObject blur4_3;
		void Awake(){
			// The aspect is scaled and truncated, so 1.333 gives 133 and 1.777 gives 177. Ratios
			// outside both ranges change nothing.
			int aspect =(int)(Camera.main.aspect*100);
			if(aspect == 133 || (aspect <= 140 && aspect >= 130)){
				Camera.main.orthographicSize = aspectSize4to3;
				blurFullHD.SetActive(false);
				blur4_3.SetActive(true);	
			}
			if(aspect == 177 || (aspect < 180 && aspect > 170)){
				Camera.main.orthographicSize = aspectSizeFullHD;	
				blurFullHD.SetActive(true);
				blur4_3.SetActive(false);
			}
		}
		
		void Start () {
			
		}
		
		void Update () {
		
		}
	}
