/*
 * Shows completed achievements one at a time in a timed banner. Start finds the object tagged
 * "Achivement" and subscribes OnCompleted to every Achivement on it, or deactivates the banner if
 * there is no such object. OnCompleted only queues the achievement id. Update takes one id off the
 * queue whenever the previous banner's timer has run out, sets the icon texture and the localized
 * text, and keeps the layer shown while the timer is positive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchivementBanner : MonoBehaviour
{
    Achivement[] achivements;
    public Renderer icon;
    public Texture[] icons;
    /// <summary>
    /// Pending achievement ids in completion order, so ones completed in quick succession each get
    /// their own banner.
    /// </summary>
    readonly Queue<string> ids = new Queue<string>();
    public UILayer layer;
    public float showTime = 10.0f;

    float showTimer;
    public TextMesh text;

    void Start()
    {
        var go = GameObject.FindGameObjectWithTag("Achivement");
        if (go)
        {
            achivements = go.GetComponents<Achivement>();
            foreach (var ach in achivements)
            {
                ach.onCompleted += OnCompleted;
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // After a disable, the handlers that OnDisable removed are added again.
        if (achivements != null)
        {
            foreach (var ach in achivements)
            {
                ach.onCompleted += OnCompleted;
            }
        }
    }

    void OnDisable()
    {
        if (achivements != null)
        {
            foreach (var ach in achivements)
            {
                ach.onCompleted -= OnCompleted;
            }
        }
    }

    public void OnCompleted(Achivement ach)
    {
        Debug.Log("AchivementBanner -> Show");
        ids.Enqueue(ach.id);
    }

    void Update()
    {
        // A new id is taken only after the timer reaches zero, so a banner always stays up for the
        // full showTime.
        if (ids.Count > 0 && showTimer <= 0)
        {
            showTimer = showTime;
            var id = GetTextByID(ids.Dequeue());
            // The icon index comes from the id with its first three characters removed, parsed and
            // made zero-based: an id whose tail is "3" selects icons[2].
            icon.sharedMaterial.SetTexture("_MainTex", icons[int.Parse(id.Remove(0, 3)) - 1]);
            text.text = Game.localized ? Achivement.rusTexts[id] : Achivement.engTexts[id];
        }
        if (showTimer > 0)
        {
            showTimer -= Time.deltaTime;
        }
        // The layer is visible exactly while the timer is positive.
        layer.show = showTimer > 0;
    }


    string GetTextByID(string id)
    {
        return id;
    }
}
