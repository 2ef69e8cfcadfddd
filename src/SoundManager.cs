/*
 * Holds the game's sounds and hands them to the other scripts through a static Instanse set in Awake.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instanse;

    public AudioSource button;
    public AudioSource mainTheme;
    public AudioSource menuTheme;
    public AudioSource achievement;
    public AudioSource collectCoin;
    public AudioSource cancel;
    public AudioSource takeOff;
    public AudioSource jump;

    void Awake()
    {
        Instanse = this;
    }
}
