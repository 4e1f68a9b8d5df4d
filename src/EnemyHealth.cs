/*
 * ReduceHealth broadcasts the static OnEnemyHit event with this object's EnemyAI and a value of
 * zero.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public delegate void EnemyHit(EnemyAI obj, float val);
    public static event EnemyHit OnEnemyHit;

    private int currentHealth;

    public void ReduceHealth()
    {
        if (OnEnemyHit != null)
            OnEnemyHit(GetComponent<EnemyAI>(), 0);
    }

  

 
}
