/*
 * Runs two slider puzzles for the cyber lens: a colour filter and a blur. Start gives each slider
 * position a distinct value, and Update checks both sliders every frame. At the position holding
 * value 0, ColorSlider or BlurSlider marks that puzzle done, slides the sliders away, and stops
 * checking it. When blurDone and pixelationDone are both set, Done runs once, plays the closing
 * clips and win panel, and returns to the oculist cabinet. Pointer.isFollow decides whether
 * circleEye trails the pointer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using FenveFen;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class CyberneticEyeController : MonoBehaviour
{
    public static CyberneticEyeController instance;

    [SerializeField]
    private bool isBlur = true, isPixelisation = true;
    public List<float> listBlurValue = new List<float>();
    public List<Image> listSpriteBlur = new List<Image>();

    public List<float> listColorValue = new List<float>();
    public List<Image> listSpriteColor = new List<Image>();

    public SpriteRenderer[] backgroundPanel;    
    public Blur blur;
    public CameraFilterPack_Color_RGB color;
    public Animator cyberLensAnim;
    public RectTransform sliderColor, sliderBlur;
    public Transform circleEye;
    public MeshRenderer mesh;

    private bool blurDone;
    private bool pixelationDone;
    private bool isOnePlay;

    void Awake()
    {
        instance = this;
        // Sorting layer and order are set here so the mesh draws at order 100 on the Main layer.
        mesh.sortingLayerName = "Main";
        mesh.sortingOrder = 100;
    }

    void Start()
    {
        isOnePlay = true;
        // Index 0 is fixed at 1, so the first slider position is never the solved one, assuming
        // the lists start empty in the inspector.
        listBlurValue.Add(1);
        listColorValue.Add(1);
       
        // The remaining indices get a shuffle of 0..Count-1 minus the value 1. For example, with
        // four blur sprites a run might give [1, 3, 0, 2], which puts the solution at position 2.
        for (int i = 1; i < listSpriteBlur.Count; i++)
        {
            listBlurValue.Add(SetRndBlur());
        }
        for (int i = 1; i < listSpriteColor.Count; i++)
        {
            listColorValue.Add(SetRndColor());
        }
        StartCoroutine(StartScene());
    }

    void Update()
    {
        if (Pointer.isFollow)
        {
            // Lerping by 20 * deltaTime moves the circle about a third of the remaining distance
            // per frame at 60 fps. This gives smooth following rather than snapping.
            circleEye.transform.position = Vector3.Lerp(circleEye.transform.position, Pointer.pos.position, 20* Time.deltaTime);  
        }
        // isOnePlay is cleared in the same frame, so Done starts only once even though both flags
        // stay true.
        if (blurDone && pixelationDone && isOnePlay)
        {
            StartCoroutine(Done());
            isOnePlay = false;
        }
        ColorSlider();
        BlurSlider();
    }

    public void AnimPanelDisable(Animator anim, Animator anim2)
    {
        anim.enabled = false;
        anim2.enabled = false;
    }

    public void ColorSlider()
    {
        if (isPixelisation)
        {
            for (int i = 0; i < listSpriteColor.Count; i++)
            {
                // The float slider value is compared for exact equality with the index, so this
                // expects a whole-number slider. Sprites at the other positions are reset to
                // white.
                if (sliderColor.GetComponent<Slider>().value == i)
                {
                    // The filter first takes the colour for this position. On the solved position
                    // it is then overridden with white, so the view looks normal.
                    color.ColorRGB = GetColor(i);
                    if (listColorValue[i] == 0)
                    {
                        color.ColorRGB = Color.white;
                        listSpriteColor[i].color = Color.green;
                        AudioController.PlaySound("Vubor lypu");
                        sliderColor.DOAnchorPos(new Vector2(-100,0), 1);
                        sliderBlur.DOAnchorPos(new Vector2(-50, 0), 1);
                        EventManager.TriggerEvent(MyEventType.EVENT_ON_ANIM_DISABLE);
                        // Clearing isPixelisation stops every later call from re-checking, which
                        // keeps pixelationDone true and the green highlight in place.
                        isPixelisation = false;
                        pixelationDone = true;
                    }
                    else
                    {
                        listSpriteColor[i].color = Color.red;
                        // Landing on a wrong position after the solved one is impossible here,
                        // because the check stops once solved. The reset only matters before
                        // solving.
                        pixelationDone = false;
                    }
                }
                else
                {
                    listSpriteColor[i].color = Color.white;
                }               
            }    
        }

    }

    public void BlurSlider()
    {
        if (isBlur)
        {
            for (int i = 0; i < listSpriteBlur.Count; i++)
            {
                if (sliderBlur.GetComponent<Slider>().value == i)
                {
                    // The stored value drives blur strength directly: value 3 gives 3 iterations
                    // and spread 0.3, while value 0 gives none.
                    blur.iterations = (int)listBlurValue[i];
                    blur.blurSpread = listBlurValue[i] * 0.1f;
                    if (listBlurValue[i] == 0)
                    {
                        blurDone = true;
                        listSpriteBlur[i].color = Color.green;
                        AudioController.PlaySound("Vubor lypu");
                        sliderBlur.DOAnchorPos(new Vector2(100, 0), 1);
                        // The Blur component is switched off completely at the solution, not just
                        // set to zero strength.
                        blur.enabled = false;
                        isBlur = false;
                    }
                    else
                    { 
                        blurDone = false;
                        listSpriteBlur[i].color = Color.red;
                    }
                }
                else
                {
                    listSpriteBlur[i].color = Color.white;
                }               
            }
        }
    }

    public void ColoeBackgroundChange(Color color)
    {
        for (int i = 0; i < backgroundPanel.Length; i++)
        {
            backgroundPanel[i].color = color;
        }
    }

    float SetRndBlur()
    {
        // Both bounds are ints, so this yields a whole number from 0 to Count-1 as a float. That
        // lets Contains compare against the exact values stored earlier.
        float rnd = Random.Range(0, listSpriteBlur.Count);
        if (listBlurValue.Contains(rnd))
        {
            // Retries until an unused value comes up. Start calls this Count-1 times for Count-1
            // free values, so an unused one always remains.
            return SetRndBlur();
        }
        else
            return rnd;
    }

    float SetRndColor()
    {
        float rnd = Random.Range(0, listSpriteColor.Count);
        if (listColorValue.Contains(rnd))
        {
            return SetRndColor();
        }
        else
            return rnd;
    }

    IEnumerator Done()
    {
        // The steps are timed from the voice clip: after hp-46 plus 3 seconds the lens animates
        // back, after 1 more second the win panel shows, and after 2 more the scene switches.
        EventManager.TriggerEvent(MyEventType.EVENT_ON_DONE);
        BufferManager.SetVar(BufferManager.Vars.CabinetState, "Final");
        AudioController.Release();
        float delay = AudioController.PlaySound("hp-46");
        Pointer.isFollow = true;
        yield return new WaitForSeconds(delay + 3f);
        cyberLensAnim.Play("cyberLensBack");
        yield return new WaitForSeconds(1f);        
        AudioController.PlaySound("Yspeshno vupolneno");
        ManagerWinLevel.instance.PanelShow();
        yield return new WaitForSeconds(2f);
        SceneLoader.Instance.SwitchToScene(Scenes.OculistCabinet, SceneLoader.TransitionMethod.Default);
    }

    IEnumerator StartScene()
    {
        cyberLensAnim.Play("cyberLens");
        cyberLensAnim.SetFloat("Speed", 1);
        cyberLensAnim.speed = 1;
        yield return new  WaitForSeconds(4.5f);
        AudioController.Release();
        AudioController.PlaySound("hp-45");
    }

    Color GetColor(int digit)
    {
        Color color = new Color();
		// Indices 0 and 5 both map to cyan, and any index above 5 falls to magenta.
		switch (digit)
		{
		case 0:
			color = Color.cyan;
			break;
		case 1:
			color = Color.red;
			break;
		case 2:
			color = Color.yellow;
			break;
		case 3:
			color = Color.blue;
			break;
		case 4:
			color = Color.green;
			break;
		case 5:
			color = Color.cyan;
			break;
		default:
			color = Color.magenta;
			break;
		}
		return color;
    }
}
