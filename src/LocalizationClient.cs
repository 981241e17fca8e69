/*
 * Sets a TextMesh to russianText when the language flag is true and to englishText otherwise,
 * first from Game.localized, then from the toggle's state on each click. Without a toggle it
 * re-applies Game.localized every physics step.
 */
using UnityEngine;

public class LocalizationClient : MonoBehaviour {

	public ToggleElement localizationToggle;
	public string englishText;
	public string russianText;

	private bool localizationState;

	public TextMesh text;
	
	[ContextMenu("Initial Settings")]
	void CopyFromTextMesh() {
		text = transform.GetComponent<TextMesh>();
		englishText = russianText = text.text;

		localizationToggle = GameObject.FindGameObjectWithTag("LocalizationToggle").GetComponent<ToggleElement>();
	}

	void Start ()
	{
		SetLanguage(Game.localized);
		RegisterEvents();
	}

	void OnDestroy()
	{
		UnregisterEvents();
		
	}

	void RegisterEvents()
	{
		if ( localizationToggle )
		{
				localizationToggle.onClick += OnToggle;
		}		
	}

	void OnToggle(ToggleElement sender)
	{
		SetLanguage(sender.state);
	}

	void SetLanguage(bool localized)
	{
		if (localized) {
			text.text = russianText;		
		} else {
			text.text = englishText;		
		}
	}

	void UnregisterEvents()
	{
		if ( localizationToggle )
		{
			localizationToggle.onClick -=OnToggle;
		}
	}

	void FixedUpdate () {
		if (!localizationToggle) {
			SetLanguage (Game.localized);
				}
	}
}
