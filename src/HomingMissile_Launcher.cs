/*
 * Guides a spawned rocket toward the nearest enemy. Start gathers the enemies, the launcher and a
 * fallback target by tag, picks a target and tweens the rocket a short way from the launcher. When
 * that tween completes, onCompletePart1 turns the rocket to face the current target and tweens it
 * there. LateUpdate picks the target again each frame and falls back to the RocketDistraction
 * object once every listed enemy is gone. Any collision spawns an explosion, and on an Enemy it
 * first raises RocketFired with that enemy and this launcher.
 */
using UnityEngine;

public class HomingMissile_Launcher : MonoBehaviour
{
    public delegate void RocketLauncherFired(GameObject enemy, HomingMissile_Launcher referenceObject);
    public static event RocketLauncherFired RocketFired;

    public GameObject closestTarget;
    public GameObject[] enemiesInScene;
    public GameObject rocketLauncher;
    public GameObject explosion;
    public GameObject noTarget;

    private GameObject temp;
    public float velocity;

    public bool enemyFound = false;

    // Use this for initialization
    void Start()
    {
        enemiesInScene = GameObject.FindGameObjectsWithTag("Enemy");
        rocketLauncher = GameObject.FindWithTag("Launcher");
        noTarget = GameObject.FindGameObjectWithTag("RocketDistraction");
        fireRocket();

        // Integer Random.Range excludes its upper bound, so the x factor is always 10, y gets 10
        // to 12 and z gets 10 or 11 units; the x and y offsets are also multiplied by the frame
        // time.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", rocketLauncher.transform.position.x + (UnityEngine.Random.Range(10, 11) * Time.deltaTime),
            "y", rocketLauncher.transform.position.y + (UnityEngine.Random.Range(10, 13) * Time.deltaTime),
            "z", rocketLauncher.transform.position.z + UnityEngine.Random.Range(10, 12),
            "time", .5f, "oncomplete", "onCompletePart1"));
    }


    void LateUpdate()
    {
        fireRocket();
    }
    void onCompletePart1()
    {
        this.transform.LookAt(closestTarget.transform);
        // The tween heads to the target's position as read at this moment; later changes to
        // closestTarget do not redirect it.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", closestTarget.transform.position.x,
                        "y", closestTarget.transform.position.y,
                        "z", closestTarget.transform.position.z, "time", 1.0f));
    }

    void fireRocket()
    {

        // Destroyed entries are skipped; the list comes from Start and is never refreshed.
        if (System.Array.Exists(enemiesInScene, enemy => enemy != null))
        {
            closestTarget = findClosestTarget();
            enemyFound = true;

        }
        else
        {
            closestTarget = noTarget;
        }
    }

    private GameObject findClosestTarget()
    {
        // Comparing squared distances finds the same nearest enemy without a square root; e.g.
        // enemies 3 and 4 units away compare as 9 and 16.
        float smallestMag = Mathf.Infinity;

        for (var i = 0; i < enemiesInScene.Length; i++)
        {
            if (enemiesInScene[i] == null)
                continue;
            Vector3 difference = enemiesInScene[i].transform.position - rocketLauncher.transform.position;
            float sqrMagnitude = difference.sqrMagnitude;
            if (sqrMagnitude < smallestMag)
            {
                temp = enemiesInScene[i];
                smallestMag = sqrMagnitude;
            }
        }
        return temp;
    }

    void OnCollisionEnter(Collision col)
    {

        if (col.transform.CompareTag("Enemy"))
        {
            ApplyDamage(col.transform.gameObject);
            CreateExplosion();
        }

        else
        {
            CreateExplosion();


        }

    }

    /// <summary>
    /// No damage is applied here; RocketFired listeners handle it, and nothing happens if none are
    /// attached.
    /// </summary>
    void ApplyDamage(GameObject enemy)
    {
        if (RocketFired != null)
        {
            RocketFired(enemy, this);
        }

    }
    void CreateExplosion()
    {

        Instantiate(explosion, transform.position, transform.rotation);
    }
    public void DestroyGameobject()
    {
        Destroy(gameObject);
    }
}
