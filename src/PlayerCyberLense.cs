using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCyberLense : MonoBehaviour
{
    public Animator animPeppa;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PeppaAnim());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator PeppaAnim()
    {
        while (true)
        {
            yield return new WaitForSeconds(2.4f);
            animPeppa.speed = 0.5f;
            animPeppa.Play("Row" + Random.Range(1, 5).ToString());
        }
    }
}
