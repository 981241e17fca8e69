/*
 * Shows this dialog once per install, driven by a PlayerPrefs flag. The first Start sets the flag
 * and leaves the dialog visible; every later Start hides it at once. Its two buttons open the
 * store page or close the dialog.
 */
using UnityEngine;

public class AdvertismentDialog : MonoBehaviour
{
    public UIButton gotoButton;
    public UIButton closeButton;

    void Start()
    {
        RegisterEvents();

        // The key reads 0 until an earlier Start has stored 1, so only the first run reaches the
        // else branch.
        if (PlayerPrefs.GetInt("bAdvertisment", 0) == 1)
        {
            gameObject.SetActive(false);
            Debug.Log("Hide advertisement");
        }
        else
        {
            PlayerPrefs.SetInt("bAdvertisment", 1);
            Debug.Log("Show advertisement");
        }
    }

    void RegisterEvents()
    {
        gotoButton.onClicked += OnGoTo;
	    closeButton.onClicked += OnClose;
    }

    void UnregisterEvents()
    {
        gotoButton.onClicked -= OnGoTo;
	    closeButton.onClicked -= OnClose;
    }

	void OnGoTo (object sender)
	{
		OpenAppStore();
	}

	void OnClose (object sender)
	{
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		UnregisterEvents();
	}

	public static void OpenAppStore()
	{
		Debug.Log("OpenAppStore");
		Application.OpenURL("market://details?id=com.example.sampleapp");
	}
}
