/*
 * Ogre enemy behaviour. Each LateUpdate reads the HealthScript flags on the same object and the
 * distance to the player, then picks one state in priority order: dead, hurt, attack within 4
 * units, chase within 30, or stand and face the player. Each state sets the four animator bools so
 * that only its own is true and starts or stops the NavMeshAgent. ApplyDamageToPlayer raises the
 * static soundAttack, and the next LateUpdate plays the hit sound and clears it.
 */
using UnityEngine;

public class OrgeManager : MonoBehaviour
{

    public AudioSource SoundSource;
    public AudioClip buttonClickSound;
    public Animator EnemyMovementAnim;
    GameObject player;
    public float speed;
    UnityEngine.AI.NavMeshAgent agent;
    /// <summary>
    /// Shared by every ogre. The first ogre whose LateUpdate sees it plays the sound from its own
    /// source and clears it, so one hit gives one sound.
    /// </summary>
    public static bool soundAttack = false;
    void Start()
    {
        SoundSource = gameObject.GetComponent<AudioSource>();
        EnemyMovementAnim = gameObject.GetComponentInChildren<Animator>();
        // Found once. An object tagged "Player" must exist when the ogre starts, or the distance
        // checks in LateUpdate have no target.
        player = GameObject.FindGameObjectWithTag("Player");
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    void LateUpdate()
    {
        if (soundAttack == true)
        {
            SoundSource.PlayOneShot(buttonClickSound);
            soundAttack = false;
        }
        // Clearing deadth and damage makes this branch run once, so DeathOrge is scheduled once.
        // The 4 s delay leaves time for the death animation, and disabling this script keeps the
        // dying ogre from walking or attacking again.
        if (gameObject.GetComponent<HealthScript>().deadth)
        {
            gameObject.GetComponent<AudioSource>().Stop();
            agent.isStopped = true;
            EnemyMovementAnim.SetBool("OrgeAttack", false);
            EnemyMovementAnim.SetBool("OrgeWalk", false);
            EnemyMovementAnim.SetBool("OrgeDamage", false);
            EnemyMovementAnim.SetBool("OrgeDeath", true);
            gameObject.GetComponent<HealthScript>().damage = false;
            gameObject.GetComponent<HealthScript>().deadth = false;
            Invoke("DeathOrge", 4);
            enabled = false;
        }

        else if (gameObject.GetComponent<HealthScript>().damage == true && !gameObject.GetComponent<HealthScript>().deadth)
        {
            agent.isStopped = true;
            EnemyMovementAnim.SetBool("OrgeAttack", false);
            EnemyMovementAnim.SetBool("OrgeWalk", false);
            EnemyMovementAnim.SetBool("OrgeDeath", false);
            EnemyMovementAnim.SetBool("OrgeDamage", true);

            // Scheduled once while damage is true. It fires about 1 s after the hit and clears it.
            if (!IsInvoking("DamageOff"))
                Invoke("DamageOff", 1);
        }
        else if (Vector3.Distance(this.player.transform.position, this.transform.position) <= 4.0f && gameObject.GetComponent<HealthScript>().damage == false)
        {
            agent.isStopped = true;
            Vector3 relativePos = player.transform.position - this.transform.position;
            // Zeroing the height keeps the ogre level when the player stands above or below it.
            relativePos.y = 0.0f;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), 0.1f);

            EnemyMovementAnim.SetBool("OrgeWalk", false);
            EnemyMovementAnim.SetBool("OrgeDamage", false);
            EnemyMovementAnim.SetBool("OrgeDeath", false);
            EnemyMovementAnim.SetBool("OrgeAttack", true);
        }

        else if (Vector3.Distance(this.player.transform.position, this.transform.position) <= 30.0f && gameObject.GetComponent<HealthScript>().damage == false)
        {
            EnemyMovementAnim.SetBool("OrgeAttack", false);
            EnemyMovementAnim.SetBool("OrgeDamage", false);
            EnemyMovementAnim.SetBool("OrgeDeath", false);
            EnemyMovementAnim.SetBool("OrgeWalk", true);
            agent.SetDestination(player.transform.position);
            agent.isStopped = false;
        }
        else if (Vector3.Distance(this.player.transform.position, this.transform.position) > 30.0f && gameObject.GetComponent<HealthScript>().damage == false)
        {
            agent.isStopped = true;
            Vector3 relativePos = player.transform.position - this.transform.position;
            relativePos.y = 0.0f;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), 0.1f);

            EnemyMovementAnim.SetBool("OrgeWalk", false);
            EnemyMovementAnim.SetBool("OrgeDamage", false);
            EnemyMovementAnim.SetBool("OrgeDeath", false);
            EnemyMovementAnim.SetBool("OrgeAttack", false);
        }
    }
    /// <summary>
    /// Runs from the Invoke in the hurt branch. Clearing damage lets the distance branches take
    /// over on the next LateUpdate.
    /// </summary>
    public void DamageOff()
    {
        gameObject.GetComponent<HealthScript>().damage = false;
    }
    public void Test()
    {
        print("attack done....");
    }

    /// <summary>
    /// Runs from the 4 second Invoke set when the ogre dies.
    /// </summary>
    public void DeathOrge()
    {

        Destroy(gameObject);
    }

    /// <summary>
    /// Deals 3 damage to the object tagged "Player" and raises soundAttack so the hit sound plays
    /// on the next LateUpdate.
    /// </summary>
    public void ApplyDamageToPlayer()
    {
        soundAttack = true;
        // Looks the player up again on each call rather than using the cached field, and the
        // player needs an FPSPlayer component.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        print("attack player....");
        print("player Tag : " + player);
        player.GetComponent<FPSPlayer>().ApplyDamage(3.0f, null, false);
    }
}
