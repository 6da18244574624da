using UnityEngine;

/// <summary>
/// An enemy's health. The player's weapon sends ApplyDamage to what it hits; OrgeManager and
/// RatManager read and clear damage and deadth every frame.
/// </summary>
public class HealthScript : MonoBehaviour
{
    public float health = 100;
    public bool damage, deadth;

    /// <summary>
    /// Marks level 7's final boss: its death writes "finalbossdie" 1 for Level7CompleteEnemy.
    /// </summary>
    public bool finalBoss;

    public void ApplyDamage(float amount)
    {
        // A dead enemy takes no more hits.
        if (health <= 0)
            return;
        health -= amount;
        damage = true;
        if (health <= 0)
        {
            deadth = true;
            if (finalBoss)
                PlayerPrefs.SetInt("finalbossdie", 1);
        }
    }
}
