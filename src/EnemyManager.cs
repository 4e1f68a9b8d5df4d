/*
 * Relays enemy events from static sources to the right components while enabled. Movement requests
 * from EnemyAI are forwarded to the sender's splineMove, trigger and hit events change the enemy's
 * state, and death and attack notifications are re-raised as this class's own static events.
 */
using UnityEngine;
using DG.Tweening;
using SWS;

// Enemy Manager
// Manages multiple types of enemy

public class EnemyManager : MonoBehaviour
{
    public delegate void AnimalDeath(Transform pivotForFood);
    public static event AnimalDeath OnAnimalDeath_;

    public delegate void TargetAttacked(float amount);
    public static event TargetAttacked OnTargetAttacked_;

    public delegate void SharkDied();
    public static event SharkDied SharkKilled;
    

    #region [ON_ACTIONS_BASED_ON_EVENTS]
    
    /// <summary>
    /// Static events hold their subscribers, so every handler added here must be removed in
    /// OnDisable, or a disabled or destroyed manager would keep receiving calls.
    /// </summary>
    private void OnEnable()
    {
        EnemyAI.OnStartMove += OnStartMove;
        EnemyAI.OnPauseMove += OnPauseMove;
        EnemyAI.OnResumeMove += OnResumeMove;
        EnemyAI.OnStopMove += OnStopMove;
        EnemyAI.OnChangeSpeed += OnChangeSpeed;
        EnemyAI.OnAnimalDeath += OnAnimalDeath;
        EnemyAI.OnTargetAttacked += OnTargetAttacked;

        ActivateAttack.OnAttackTarget += OnAttackTarget;
        ActivateAlert.OnAlertTarget += OnAlertTarget;

        Hit.OnHitted += OnHitted;

        EnemyHealth.OnEnemyHit += OnEnemyHit;
    }

    private void OnDisable()
    {
        EnemyAI.OnStartMove -= OnStartMove;
        EnemyAI.OnPauseMove -= OnPauseMove;
        EnemyAI.OnResumeMove -= OnResumeMove;
        EnemyAI.OnStopMove -= OnStopMove;
        EnemyAI.OnChangeSpeed -= OnChangeSpeed;
        EnemyAI.OnAnimalDeath -= OnAnimalDeath;
        EnemyAI.OnTargetAttacked -= OnTargetAttacked;
        

        ActivateAttack.OnAttackTarget -= OnAttackTarget;
        ActivateAlert.OnAlertTarget -= OnAlertTarget;

        Hit.OnHitted -= OnHitted;

        EnemyHealth.OnEnemyHit -= OnEnemyHit;
    }

    /// <summary>
    /// Each movement handler assumes the sender has a splineMove component; if it has none,
    /// GetComponent returns null and the call throws.
    /// </summary>
    private void OnStartMove(MonoBehaviour obj)
    {
        obj.GetComponent<splineMove>().StartMove();
    }
    private void OnPauseMove(MonoBehaviour obj)
    {
        obj.GetComponent<splineMove>().Pause(0f);

    }
    private void OnResumeMove(MonoBehaviour obj)
    {
        obj.GetComponent<splineMove>().Resume();

    }
    private void OnStopMove(MonoBehaviour obj)
    {
        obj.GetComponent<splineMove>().Stop();

    }
    private void OnChangeSpeed(MonoBehaviour obj, float speed)
    {
        obj.GetComponent<splineMove>().ChangeSpeed(speed);
    }

    /// <summary>
    /// Re-raises EnemyAI's death event as this class's own event, so listeners need only reference
    /// EnemyManager; nothing happens when there are no subscribers.
    /// </summary>
    private void OnAnimalDeath(Transform pivotForFood)
    {
        if (OnAnimalDeath_ != null)
            OnAnimalDeath_(pivotForFood);
    }
    private void OnAttackTarget(Transform obj, Transform target)
    {
        obj.GetComponent<EnemyAI>().OnSetTarget(target);
        obj.GetComponent<EnemyAI>().ChangeState(EnemyAI.State.attack);
    }
    private void OnAlertTarget(Transform obj)
    {
        obj.GetComponent<EnemyAI>().ChangeState(EnemyAI.State.alert);
    }

    private void OnHitted(Transform obj)
    {
        obj.GetComponent<EnemyHealth>().ReduceHealth();
    }

    /// <summary>
    /// A value of zero or less means death: the sound plays, the state becomes death, and
    /// SharkKilled fires only for enemies flagged isSeaAnimalAttack. EnemyHealth.ReduceHealth
    /// always passes 0, so each hit it reports takes this branch.
    /// </summary>
    private void OnEnemyHit(EnemyAI obj, float val)
    {
        if (val <= 0)
        {
            SoundManager.instance.PlayHumanDeathSound();
            obj.ChangeState(EnemyAI.State.death);

            if (obj.isSeaAnimalAttack && SharkKilled != null)
            {
                SharkKilled();
            }
        }
        else
            obj.GetComponent<EnemyAI>().ChangeState(EnemyAI.State.hit);
    }

    /// <summary>
    /// Passes the attack amount unchanged to any OnTargetAttacked_ subscribers.
    /// </summary>
    private void OnTargetAttacked(float amount)
    {
        if (OnTargetAttacked_ != null)
            OnTargetAttacked_(amount);
    }
    #endregion
}
