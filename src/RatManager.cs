/*
 * Rat enemy behaviour, the same state order as OrgeManager: dead, hurt, attack within 1.8 units,
 * chase within 30, or stand and face the player. It uses the "Rat" animator bools and has no
 * damage bool or hit sound. Death clears the HealthScript flags, schedules DeathRat to destroy the
 * rat after 4 seconds, and disables this script.
 */
using UnityEngine;

public class RatManager : MonoBehaviour
{
    public AudioSource SoundSource;
    public Animator EnemyMovementAnim;
    GameObject player;
    public float speed;
    UnityEngine.AI.NavMeshAgent agent;

    void Start()
    {
        SoundSource = gameObject.GetComponent<AudioSource>();
        EnemyMovementAnim = gameObject.GetComponentInChildren<Animator>();
        // An object tagged "Player" must exist when the rat starts, because later distance checks
        // use this cached reference.
        player = GameObject.FindGameObjectWithTag("Player");
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    void LateUpdate()
    {
        // Clearing both flags makes this branch run once, scheduling a single DeathRat after 4 s
        // of death animation; disabling this script keeps the dying rat from walking or attacking.
        if (gameObject.GetComponent<HealthScript>().deadth)
        {
            gameObject.GetComponent<AudioSource>().Stop();
            agent.isStopped = true;
            EnemyMovementAnim.SetBool("RatAttack", false);
            EnemyMovementAnim.SetBool("RatWalk", false);
            EnemyMovementAnim.SetBool("RatDeath", true);
            gameObject.GetComponent<HealthScript>().damage = false;
            gameObject.GetComponent<HealthScript>().deadth = false;
            Invoke("DeathRat", 4);
            enabled = false;
        }

        else if (gameObject.GetComponent<HealthScript>().damage == true && !gameObject.GetComponent<HealthScript>().deadth)
        {
            agent.isStopped = true;
            EnemyMovementAnim.SetBool("RatAttack", false);
            EnemyMovementAnim.SetBool("RatWalk", false);
            EnemyMovementAnim.SetBool("RatDeath", false);
            // Scheduled once while damage is true. It clears it about 1 s after the hit.
            if (!IsInvoking("DamageOff"))
                Invoke("DamageOff", 1);
        }
        else if (Vector3.Distance(this.player.transform.position, this.transform.position) <= 1.8f && gameObject.GetComponent<HealthScript>().damage == false)
        {
            agent.isStopped = true;
            Vector3 relativePos = player.transform.position - this.transform.position;
            relativePos.y = 0.0f;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), 0.1f);

            EnemyMovementAnim.SetBool("RatWalk", false);
            EnemyMovementAnim.SetBool("RatDeath", false);
            EnemyMovementAnim.SetBool("RatAttack", true);
        }

        else if (Vector3.Distance(this.player.transform.position, this.transform.position) <= 30.0f && gameObject.GetComponent<HealthScript>().damage == false)
        {
            EnemyMovementAnim.SetBool("RatAttack", false);
            EnemyMovementAnim.SetBool("RatDeath", false);
            EnemyMovementAnim.SetBool("RatWalk", true);
            agent.SetDestination(player.transform.position);
            agent.isStopped = false;
        }
        else if (Vector3.Distance(this.player.transform.position, this.transform.position) > 30.0f && gameObject.GetComponent<HealthScript>().damage == false)
        {
            agent.isStopped = true;
            Vector3 relativePos = player.transform.position - this.transform.position;
            relativePos.y = 0.0f;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), 0.1f);

            EnemyMovementAnim.SetBool("RatWalk", false);
            EnemyMovementAnim.SetBool("RatDeath", false);
            EnemyMovementAnim.SetBool("RatAttack", false);
        }
    }


    /// <summary>
    /// Runs from the 1 second Invoke in the hurt branch, which returns control to the distance
    /// branches.
    /// </summary>
    public void DamageOff()
    {
        gameObject.GetComponent<HealthScript>().damage = false;
    }
    public void Test()
    {
        print("attack done....");
    }

    public void DeathRat()
    {

        Destroy(gameObject);
    }

    /// <summary>
    /// Deals 3 damage to the object tagged "Player" through its FPSPlayer component. Unlike the
    /// ogre version, it raises no sound flag.
    /// </summary>
    public void ApplyDamageToPlayer()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        print("attack player....");
        player.GetComponent<FPSPlayer>().ApplyDamage(3.0f, null, false);
    }
}
