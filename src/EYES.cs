/*
 * Moves two pupil transforms each frame so they follow a target, and holds a blink coroutine that
 * shows half-closed and then closed eyelid renderers. Update skips all pupil movement while
 * CanLookAtTarget is false. Each pupil is placed at its anchor plus the reference-to-target
 * vector, scaled by factor and clamped to that eye's own limit. Awake publishes the component
 * through the static instance field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class EYES : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so when several EYES objects exist the last one to wake is the one stored
    /// here.
    /// </summary>
    public static EYES instance;

    public Transform reference;
    public Transform target;

    public List<Transform> Pupils;

    [Range(0, 0.1f)]
    public float limit_pr = 0.082f;
    [Range(0, 0.1f)]
    public float limit_pl = 0.080f;
    [Range(4, 0)]
    public float time_blinking = 4;
    /// <summary>
    /// Pupil offset per unit of distance to the target: a target 0.2 units away gives 0.05, which
    /// is under the limit, while one 1 unit away gives 0.25 and is clamped to limit_pr or limit_pl.
    /// </summary>
    float factor = 0.25f;
    public bool CanLookAtTarget = true;

    Vector3 center_pr;
    Vector3 center_pl;

    Transform pupil_r;
    Transform pupil_l;
    Transform alignR;
    Transform alignL;

    public Renderer eyes_half;
    public Renderer eyes_closed;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Pupils needs at least four entries in this order: right pupil, left pupil, right anchor,
        // left anchor.
        pupil_r = Pupils[0];
        pupil_l = Pupils[1];
        alignR = Pupils[2];
        alignL = Pupils[3];
        center_pr = Vector2.zero;
        center_pl = Vector2.zero;
    }
    void Update()
    {
        if (!CanLookAtTarget) 
            return;
        
        Pupil_R();
        Pupil_L();
    }
    void Pupil_R()
    {
        Vector3 _target_pos = target.position;
        // Only the target's z is zeroed, so the offset's z equals the negated reference z rather
        // than zero.
        _target_pos.z = 0;
        Vector3 calculated_direction = (_target_pos - reference.position) * factor;
        calculated_direction = Vector3.ClampMagnitude(calculated_direction, limit_pr);

        // The offset is added to the anchor, not to the pupil's last position, so movement does
        // not pile up across frames.
        Vector3 pos = alignR.position + calculated_direction;
        pupil_r.transform.position = pos;
    }
    void Pupil_L()
    {
        Vector3 _target_pos = target.position;
        _target_pos.z = 0;
        Vector3 calculated_direction = (_target_pos - reference.position) * factor;
        calculated_direction = Vector3.ClampMagnitude(calculated_direction, limit_pl);

        Vector3 pos = alignL.position + calculated_direction;
        pupil_l.transform.position = pos;
    }
    bool isBlink;
    void Blinking()
    {
        if (!isBlink) {
            StartCoroutine(Blink());
            isBlink = true;
        }
    }
    public IEnumerator Blink()
    {
        // Waits time_blinking seconds, shows the half-closed eyes for 0.04 s, then the closed eyes
        // for 0.04 s, then hides both and clears isBlink.
        yield return new WaitForSeconds(time_blinking);
        eyes_half.enabled = true;
        yield return new WaitForSeconds(0.04f);
        eyes_half.enabled = false;
        eyes_closed.enabled = true;
        yield return new WaitForSeconds(0.04f);
        eyes_closed.enabled = false;
        isBlink = false;
    }
}
