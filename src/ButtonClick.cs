/*
 * Plays the shared click sound when this object receives an OnClick message.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {

    void OnClick()
    {
        AudioManager.Instance.ButtonClick();
    }
}
