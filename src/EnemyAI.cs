using UnityEngine;

/// <summary>
/// Melee enemy state machine; EnemyManager hears its events and moves its splineMove.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    public enum State { idle, alert, attack, hit, death }

    public delegate void MoveAction(MonoBehaviour obj);
    public delegate void SpeedAction(MonoBehaviour obj, float speed);
    public delegate void AnimalDeath(Transform pivotForFood);
    public delegate void TargetAttacked(float amount);
    public static event MoveAction OnStartMove;
    public static event MoveAction OnPauseMove;
    public static event MoveAction OnResumeMove;
    public static event MoveAction OnStopMove;
    public static event SpeedAction OnChangeSpeed;
    public static event AnimalDeath OnAnimalDeath;
    public static event TargetAttacked OnTargetAttacked;

    public State state = State.idle;
    public bool isSeaAnimalAttack;
    public float runSpeed = 6f;
    public float attackRange = 2f;
    public float attackInterval = 1f;
    public float damage = 10f;

    Transform target;
    float attackTimer;

    void Start()
    {
        // Walks its path until alerted.
        if (OnStartMove != null)
            OnStartMove(this);
    }

    public void OnSetTarget(Transform target_)
    {
        target = target_;
    }

    /// <summary>
    /// Death is final: once dead, no other state is taken.
    /// </summary>
    public void ChangeState(State newState)
    {
        if (state == State.death)
            return;
        state = newState;
        if (newState == State.alert)
        {
            if (OnChangeSpeed != null)
                OnChangeSpeed(this, runSpeed);
        }
        else if (newState == State.attack)
        {
            // The first blow lands a full attackInterval after the enemy enters attack, 1 s by
            // default.
            attackTimer = 0;
            if (OnPauseMove != null)
                OnPauseMove(this);
        }
        else if (newState == State.hit)
        {
            // Hit changes only the animation and leaves movement as it was. Update does nothing
            // until the state is attack again.
            GetComponent<Animation>().CrossFade("hit", 0.2f);
        }
        else if (newState == State.death)
        {
            GetComponent<Animation>().CrossFade("death", 0.2f);
            // Movement stops before OnAnimalDeath is raised.
            if (OnStopMove != null)
                OnStopMove(this);
            if (OnAnimalDeath != null)
                OnAnimalDeath(transform);
        }
    }

    void Update()
    {
        // A destroyed target counts as none.
        if (state != State.attack || !target)
            return;
        transform.LookAt(target);
        // A target out of reach sends the enemy back to chasing it along its path.
        if (Vector3.Distance(transform.position, target.position) > attackRange)
        {
            // The switch to alert raises OnChangeSpeed with runSpeed before the move resumes.
            ChangeState(State.alert);
            if (OnResumeMove != null)
                OnResumeMove(this);
            return;
        }
        attackTimer += Time.deltaTime;
        if (attackTimer >= attackInterval)
        {
            // Time over the interval is dropped, so blows never come closer than attackInterval.
            // With 0.05 s frames and a 1 s interval, that is about one blow every 20 frames.
            attackTimer = 0;
            GetComponent<Animation>().CrossFade("attack", 0.2f);
            // SoundManager.instance must be set by the first blow.
            SoundManager.instance.PlayAttackSound();
            if (OnTargetAttacked != null)
                OnTargetAttacked(damage);
        }
    }
}
