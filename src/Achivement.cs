/*
 * Holds one achievement's names and saved progress, and keeps a single tagged achievement object
 * alive across scene loads. Progress is stored in PlayerPrefs under the id, so every instance with
 * the same id shares one value.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class Achivement : MonoBehaviour
{
    public string id;
    public string androidID;
    public string rusName;
    public string engName;
    public System.Action<Achivement> onCompleted;

    /// <summary>
    /// Exact comparison works because the setter clamps values: any stored value of 1 or more
    /// becomes exactly 1.
    /// </summary>
    public bool complete { get { return progress == 1.0f; } }

    public float progress {
        get { return PlayerPrefs.GetFloat(id, 0.0f); }

        // onCompleted fires on every set that leaves progress at 1, even when it was already
        // complete.
        set {
            PlayerPrefs.SetFloat(id, Mathf.Clamp01(value));
            if (complete) {
                if (onCompleted != null) {
                    onCompleted(this);
                }
            }
        }
    }

    public static Dictionary<string, string> engTexts = new Dictionary<string, string>();
    public static Dictionary<string, string> rusTexts = new Dictionary<string, string>();

    /// <summary>
    /// Names are registered before the duplicate check, so a copy that is about to be destroyed
    /// still adds its texts if its id is new.
    /// </summary>
    void Start() {
        if (!engTexts.ContainsKey(id)) {
            engTexts.Add(id, engName);
        }
        if(!rusTexts.ContainsKey(id)) {
            rusTexts.Add(id, rusName);
        }

        // The count includes this object, so any second tagged object destroys itself and the
        // earlier one stays.
        if (GameObject.FindGameObjectsWithTag("Achivement").Length > 1) {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    [ContextMenu ("ClearPlayerPrefs")]
    public void ClearPlayerPrefs() {
        PlayerPrefs.DeleteAll();
    }
}
