/*
 * Runs the dandruff scene, in which a separate camera shows a randomly chosen post-effect.
 * FillingArray collects six filter components from that camera. SetUniquePostEffect hands out each
 * one once, records it in usedValues, and SetPostEffect enables only the chosen filter. When none
 * are left, it adds an extra entry so usedValues reaches postEffectsList.Count + 1. Update watches
 * for that count and starts Done, which plays a clip and calls DandrufDone to slide the object off
 * and destroy it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DandrufController : MonoBehaviour
{
    public static DandrufController instance;

    public List<MonoBehaviour> usedValues = new List<MonoBehaviour>();

    public Transform[] serviettes;

    public Camera camDandruf;

    public List<MonoBehaviour> postEffectsList;

    public MeshRenderer mesh;

    public GameObject planeCam;

    public IEnumerator soundDelayRoutine;

    public bool isDone;

    public bool isBack;

    private void Awake()
    {
        instance = this;
        // The list is filled in Awake so it is ready before any other script's Start asks for an
        // effect.
        FillingArray();
        mesh.sortingLayerName = "Default";
        mesh.sortingOrder = 100;
    }

    private void Start()
    {
        soundDelayRoutine = SoundPlayDelay();
        isBack = false;
        // The object is placed 1 unit in from the left edge of the main camera's view.
        gameObject.transform.position = new Vector2(OrthographicBounds(Camera.main).min.x + 1f, gameObject.transform.position.y);
        AudioController.PlaySound("hp-11");
        PlaneCamDisable();
    }

    private void Update()
    {
        // Adding another entry right after starting Done pushes the count past Count + 1, so this
        // block never fires a second time.
        if (usedValues.Count == postEffectsList.Count + 1)
        {
            isDone = true;
            StartCoroutine(Done());
            usedValues.Add(camDandruf.GetComponent<CameraFilterPack_Drawing_Manga_Color>());
        }
    }

    /// <summary>
    /// Forces the same finish as Update, without waiting for the effects to be used up.
    /// </summary>
    public void testc()
    {
        isDone = true;
        StartCoroutine(Done());
        usedValues.Add(camDandruf.GetComponent<CameraFilterPack_Drawing_Manga_Color>());
    }

    public void DandrufDone()
    {
        gameObject.transform.DOMoveX(-30f, 1f);
        // The destroy delay matches the 1-second slide, so the object leaves the screen before it
        // is removed.
        Object.Destroy(gameObject, 1f);
        Object.Destroy(planeCam, 1f);
        isBack = true;
        MainManager.instance.isDandrufDone = true;
    }

    private void FillingArray()
    {
        // These are appended after any entries already set in the inspector, and each is whatever
        // GetComponent finds on camDandruf.
        postEffectsList.Add(camDandruf.GetComponent<CameraFilterPack_Distortion_Water_Drop>());
        postEffectsList.Add(camDandruf.GetComponent<CameraFilterPack_Distortion_Lens>());
        postEffectsList.Add(camDandruf.GetComponent<CameraFilterPack_Blur_GaussianBlur>());
        postEffectsList.Add(camDandruf.GetComponent<CameraFilterPack_Pixelisation_OilPaint>());
        postEffectsList.Add(camDandruf.GetComponent<CameraFilterPack_Drawing_Manga_Color>());
        postEffectsList.Add(camDandruf.GetComponent<CameraFilterPack_Blur_Steam>());
    }

    public void PlaneCamEnable()
    {
        planeCam.SetActive(true);
        planeCam.transform.DOScale(0.43f, 0.8f);
    }

    public void PlaneCamDisable()
    {
        planeCam.SetActive(false);
        planeCam.transform.DOScale(0f, 1f);
    }

    public void PlaneCamScale()
    {
        // A zero-duration tween sets the scale to 0 straight away instead of animating.
        planeCam.transform.DOScale(0f, 0f);
    }

    public void CamDrag(float posX, float posY)
    {
        // The camera keeps z -10 so it stays in front of the plane at z 0 while both follow the
        // same x and y.
        camDandruf.transform.position = new Vector3(posX, posY, -10f);
        planeCam.transform.position = new Vector3(posX, posY, 0f);
    }

    public Bounds OrthographicBounds(Camera camera)
    {
        // The height is twice orthographicSize, and the width is height times aspect. With size 5
        // on a 16:9 screen, that is 10 by about 17.78, so min.x is the camera x minus about 8.89.
        float screenAspect = (float)Screen.width / Screen.height;
        float cameraHeight = camera.orthographicSize * 2f;
        return new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0f));
    }

    public void SetPostEffect(MonoBehaviour postEffect)
    {
        for (int i = 0; i < postEffectsList.Count; i++)
        {
            // Matching is by reference, so only the given component is enabled. Passing null
            // disables all of them.
            if (postEffect == postEffectsList[i])
            {
                postEffectsList[i].enabled = true;
            }
            else
            {
                postEffectsList[i].enabled = false;
            }
        }
    }

    public MonoBehaviour SetUniquePostEffect()
    {
        if (usedValues.Count != postEffectsList.Count)
        {
            MonoBehaviour postEffect = postEffectsList[Random.Range(0, postEffectsList.Count)];
            if (usedValues.Contains(postEffect))
            {
                // Retries while the pick is already used. It ends only because the outer check
                // confirms an unused effect remains.
                return SetUniquePostEffect();
            }
            usedValues.Add(postEffect);
            return postEffect;
        }
        // This extra entry makes usedValues reach Count + 1, which is the signal Update waits for.
        // Callers must handle the null return.
        usedValues.Add(camDandruf.GetComponent<CameraFilterPack_Drawing_Manga_Color>());
        return null;
    }

    private IEnumerator Done()
    {
        yield return new WaitForSeconds(1f);
        AudioController.Release(true);
        float delay = AudioController.PlaySound("hp-13");
        // Waits for the hp-13 clip to finish plus one second before the scene object leaves.
        yield return new WaitForSeconds(delay + 1f);
        DandrufDone();
    }

    private IEnumerator SoundPlayDelay()
    {
        yield return new WaitForSeconds(1f);
        AudioController.Release(true);
        AudioController.PlaySound("hp-12");
    }

    public void SoundIncorrect()
	{
		// Each call stops the pending delay and starts a fresh iterator, so the hp-12 clip plays
		// one second after the most recent call. A finished C# iterator can't be restarted, which
		// is why a new one is created each time.
		StopCoroutine(soundDelayRoutine);
		soundDelayRoutine = SoundPlayDelay();
		StartCoroutine(soundDelayRoutine);
	}
}
