/*
 * Flies this object to the next UI point in a sequence, one point per `MoveTo` call. Each call
 * plays the move particles, scales to 1 and tweens to the current point over one second. On
 * arrival it hides by scaling to 0, advances `counterIndex` and plays the burn particles. A second
 * later it returns to `PeppasControllerCorridor`'s position, ready for the next call.
 */
using UnityEngine;
using DG.Tweening;

public class Pholendoscope : MonoBehaviour
{
    public static Pholendoscope instance;

    public RectTransform[] pointsPholendoscope;
    public ParticleSystem particleMove;
    public ParticleSystem particlesBurn;

    private int counterIndex;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MoveTo()
    {
        AudioController.PlaySound("Magic_1");
        particleMove.Play();
        transform.DOScale(1, 0.2f);
        // `counterIndex` only advances on completion, so a `MoveTo` started before the previous
        // tween ends targets the same point again.
        transform.DOMove(pointsPholendoscope[counterIndex].transform.position, 1, false).OnComplete(() => 
        {
            particleMove.Stop();
            // A zero-duration scale tween hides the object at once.
            transform.DOScale(0, 0);
            counterIndex++;
            particlesBurn.Play();  
            DOVirtual.DelayedCall(1, () =>
            {    
                transform.position = PeppasControllerCorridor.Instance.transform.position;
            });          
        });
    }

    public Bounds OrthographicBounds(Camera camera)
    {
        // The view height is twice `orthographicSize` and the width is that times the aspect; for
        // example size 5 at 1920×1080 gives 10 by about 17.78.
        float screenAspect = (float)Screen.width / Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        return new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
    }
}
