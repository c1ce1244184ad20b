/*
 * Kills the player on entering a trigger tagged deathTag, or when PlayerDeath is called directly
 * or by SendMessage, then reloads the current scene after a delay.
 */
using UnityEngine;
using System.Collections;

public class PlayerDeathController : MonoBehaviour
{
    public AudioClip deathClip;
    public GameObject whoops;
    public GameObject explosion;

    public string deathTag = "Death";

    /// <summary>
    /// 
    /// TRIGGER DETECTION!
    /// 
    /// NEEDS A RIGIDBODY TO RECIEVE!
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (!collider)
        {
            return;
        }

        if (collider.tag == deathTag)
        {
            PlayerDeath();
        }
    }

    public void PlayerDeath()
    {
        if (deathClip)
        {
            AudioSource.PlayClipAtPoint(deathClip, transform.position);
        }

        if (whoops)
        {
            Instantiate(whoops, new Vector3(0, -10, 0), Quaternion.identity);
        }

        if (explosion)
        {
            GameObject spawnedExplosion = Instantiate(explosion, transform.position, Quaternion.identity) as GameObject;
            // Copies this object's scale, including a negative x from flipping.
            spawnedExplosion.transform.localScale = transform.localScale;
        }

        // The coroutine runs on the platform manager because DeathDelay deactivates this object,
        // and coroutines stop on inactive objects; the instance getter creates a manager if none
        // exists.
        FadingPlatformMgr.instance.StartCoroutine(DeathDelay());
    }

    IEnumerator DeathDelay()
    {
        gameObject.SetActive(false);
        yield return new WaitForSeconds(3.5f);
        Application.LoadLevel(Application.loadedLevel);
    }
}
