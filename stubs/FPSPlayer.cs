// Stands in for FPSPlayer, the first-person player controller of an outside asset that the scenes carry:
// only the damage that the enemies deal. Walking, looking and shooting are the host's commands here.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    // The player's health is PlayerPrefs "PlayerHealth"; the hit that takes it to 0 or below sets "GameFailed".
    public void ApplyDamage(float damage, Transform attacker, bool isMeleeDamage)
    {
        float health = PlayerPrefs.GetFloat("PlayerHealth") - damage;
        PlayerPrefs.SetFloat("PlayerHealth", health);
        if (health <= 0)
            PlayerPrefs.SetInt("GameFailed", 1);
    }
}
