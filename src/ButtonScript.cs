/*
 * Plays the shared button sound whenever the Button on this GameObject is clicked; the listener is
 * hooked up in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour
{

    private Button btn;

    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(TapSound);
    }


    private void TapSound()
    {
        SoundManager.Instanse.button.Play();
        Debug.Log("Tap");
    }
}
