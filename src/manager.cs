/*
 * Holds the respawn count and UI references, publishes the last instance awake, and sets the
 * message text or hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class manager : MonoBehaviour
{
    public static manager instance;
    public int count_respawn;
    public GameObject panel;
    public Text message;

    void Awake()
    {
        instance = this;
    }

    public void videoNotFountText()
    {
        message.text = "No video available";
    }

    public void hide_panel()
    {
        panel.SetActive(false);
    }
}
