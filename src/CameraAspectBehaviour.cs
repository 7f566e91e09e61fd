/*
 * Sorts registered alignment components into left and right lists, then uses the main camera's
 * aspect ratio to pick one of four buckets and push the matching inspector offsets to them. Awake
 * must run before AddNapkin, because it creates both lists and sets the static Instance.
 * AspectReposition updates every registered item, while AspectRepositionOne applies the same rules
 * to a single item, which need not be registered. Only the 4:3 bucket also rescales items, to 0.9,
 * and no other bucket here restores the scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraAspectBehaviour : MonoBehaviour
{
    private List<GR_Alignment> LeftNapkins;
    private List<GR_Alignment> RightNapkins;
    [Header("for 16:10")]
    public Vector2 rightOffsets16t10;
    public Vector2 leftOffsets16t10;
    [Header("for 16:9")]
    public Vector2 rightOffsets16t9;
    public Vector2 leftOffsets16t9;
    [Header("for 4:3")]
    public Vector2 rightOffsets4t3;
    public Vector2 leftOffsets4t3;
    /// <summary>
    /// Set in Awake; if several instances awake, the last one wins.
    /// </summary>
    public static CameraAspectBehaviour Instance;
    /// <summary>
    /// Static and shared; stays other until GetAspect or a reposition method runs.
    /// </summary>
    public static Aspects Aspect = Aspects.other;

    private void Awake()
    {
        Instance = this;
        LeftNapkins = new List<GR_Alignment>();
        RightNapkins = new List<GR_Alignment>();
    }

    /// <summary>
    /// Duplicates are not checked, so an item added twice is updated twice per batch call.
    /// </summary>
    public void AddNapkin(GR_Alignment napkin, bool isRight)
    {
        if (isRight)
        {
            RightNapkins.Add(napkin);
        }
        else
        {
            LeftNapkins.Add(napkin);
        }
    }

    public Aspects GetAspect()
    {
        // The ratio is scaled by 100 and truncated, e.g. 1920/1080 ≈ 1.777 gives 177 (wide),
        // 1024/768 gives 133 (iPad), 1280/800 gives 160 (t1610). The buckets cover 171–179,
        // 130–140 and 159–170; 170 lands in t1610 because the wide test is strict, and 2.0 gives
        // 200, which is other.
        var aspect = (int)(Camera.main.aspect * 100f);
        if (aspect == 177 || aspect < 180 && aspect > 170)
        {
            Aspect = Aspects.wide;
        }
        else if (aspect == 133 || aspect <= 140 && aspect >= 130)
        {
            Aspect = Aspects.iPad;
        }
        else if (aspect == 160 || aspect <= 170 && aspect >= 159)
        {
            Aspect = Aspects.t1610;
        }
        else
        {
            Aspect = Aspects.other;
        }
        return Aspect;
    }

    public void AspectReposition()
    {
        // Uses the same thresholds as GetAspect and AspectRepositionOne, so all three must be kept
        // in step.
        var aspect = (int)(Camera.main.aspect * 100f);
        if (aspect == 177 || aspect < 180 && aspect > 170)
        {
            Aspect = Aspects.wide;
            Reposition(LeftNapkins, leftOffsets16t9);
            Reposition(RightNapkins, rightOffsets16t9);
        }
        else if (aspect == 133 || aspect <= 140 && aspect >= 130)
        {
            Aspect = Aspects.iPad;
            Rescaling(LeftNapkins, 0.9f);
            Rescaling(RightNapkins, 0.9f);
            Reposition(LeftNapkins, leftOffsets4t3);
            Reposition(RightNapkins, rightOffsets4t3);
        }
        else if (aspect == 160 || aspect <= 170 && aspect >= 159)
        {
            Aspect = Aspects.t1610;
            Reposition(LeftNapkins, leftOffsets16t10);
            Reposition(RightNapkins, rightOffsets16t10);
        }
        else
        {
            Aspect = Aspects.other;
            // Ratios outside every bucket get zero offsets.
            Reposition(LeftNapkins, Vector2.zero);
            Reposition(RightNapkins, Vector2.zero);
        }
    }

    /// <summary>
    /// The isRight flag only picks the left or right offset set.
    /// </summary>
    public void AspectRepositionOne(GR_Alignment item, bool isRight)
    {
        int aspect = (int)(Camera.main.aspect * 100f);
        if (aspect == 177 || aspect < 180 && aspect > 170)
        {
            Aspect = Aspects.wide;
            if (isRight)
            {
                RepositionOne(item, rightOffsets16t9);
            }
            else
            {
                RepositionOne(item, leftOffsets16t9);
            }
        }
        else if (aspect == 133 || aspect <= 140 && aspect >= 130)
        {
            Aspect = Aspects.iPad;
            if (isRight)
            {
                RepositionOne(item, rightOffsets4t3);
                RescalingOne(item, 0.9f);
            }
            else
            {
                RepositionOne(item, leftOffsets4t3);
                RescalingOne(item, 0.9f);
            }
        }
        else if (aspect == 160 || aspect <= 170 && aspect >= 159)
        {
            Aspect = Aspects.t1610;
            if (isRight)
            {
                RepositionOne(item, rightOffsets16t10);
            }
            else
            {
                RepositionOne(item, leftOffsets16t10);
            }
        }
        else
        {
            Aspect = Aspects.other;
            if (isRight)
            {
                RepositionOne(item, Vector2.zero);
            }
            else
            {
                RepositionOne(item, Vector2.zero);
            }
        }
    }

    private void Reposition(List<GR_Alignment> items, Vector2 offset)
    {
        foreach (var item in items)
        {
            item.SetOffsets(offset.x, offset.y);
        }
    }
    private void Rescaling(List<GR_Alignment> items, float value)
    {
        // One struct is reused, and every item gets the same uniform scale.
        Vector3 scale = new Vector3();
        foreach (var item in items)
        {
            scale.Set(value, value, value);
            item.transform.localScale = scale;
        }
    }
    private void RepositionOne(GR_Alignment item, Vector2 offset)
    {
        item.SetOffsets(offset.x, offset.y);
    }
    private void RescalingOne(GR_Alignment item, float value)
    {
        Vector3 scale = new Vector3();
        scale.Set(value, value, value);
        item.transform.localScale = scale;
    }
}
