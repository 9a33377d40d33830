/*
 * Plays the die's clip on a collision unless it is already playing, so quick bounces don't restart
 * it.
 */
using UnityEngine;

public class BBDiceSound : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
