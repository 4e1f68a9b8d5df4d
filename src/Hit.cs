/*
 * Counts attack-tagged trigger hits on an enemy and plays the hit animation until totalCountsToDie
 * is reached, then raises OnHitted with parent_.
 */
using UnityEngine;
using System.Collections;

public class Hit : MonoBehaviour
{
    public delegate void Hitted(Transform parent_);
    public static event Hitted OnHitted;

    public Transform parent_;
    bool once = false;
    int count;
    public GameObject[] bloodSplashes;
    public int totalCountsToDie = 2;
    public Animation hitAnim;
    bool died = false;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("attack") && !once)
        {
            // once blocks further hits until EnableHit clears it a second later, so overlapping
            // triggers count as a single hit.
            once = true;

            count++;
            SoundManager.instance.PlayHitSound();
            // With the default of 2, the first hit plays "hit" and the second raises OnHitted. If
            // no listener is attached, count passes the limit and only hit animations play from
            // then on.
            if (count == totalCountsToDie && OnHitted != null)
            {
                died = true;
                StopCoroutine(EnableHit());
                OnHitted(parent_); 
            }
            else
            {
                hitAnim.CrossFade("hit", 0.2f);
            }
            StartCoroutine(EnableHit());
        }
    }


    IEnumerator EnableHit()
    {
        yield return new WaitForSeconds(1);
        if (!hitAnim.IsPlaying("death") && !died)
        {
            hitAnim.CrossFade("attack", 0.2f);
        }
        once = false;
    }


}
