/*
 * Switches a UITextRenderer between English and Russian by setting its renderer material, font and
 * text together, then calling Render. The flag comes from Game.localized at start, from the
 * toggle's state on each click, or, with no toggle, from Game.localized on any physics step where
 * the current font disagrees with it.
 */
using UnityEngine;

public class LocalizationUITextClient : MonoBehaviour {

	public ToggleElement localizationToggle;
	public string englishText;
	public string russianText;
	
	private bool localizationState;

	public UITextRenderer text;

	public UIFont  engFont;
	public UIFont  rusFont;

	public Material engMaterial;
	public Material rusMaterial;

	
	[ContextMenu("Initial Settings")]
	void CopyFromTextMesh() {
		text = transform.GetComponent<UITextRenderer>();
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
			text.transform.GetComponent<Renderer>().material = rusMaterial;
			text.font = rusFont;
						text.text = russianText;
						text.Render();
		} else {
			text.transform.GetComponent<Renderer>().material = engMaterial;
			text.font = engFont;
						text.text = englishText;
						text.Render();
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

		// The current font stands for the shown language, so engFont and rusFont must be different
		// objects for this check to work.
		if (!localizationToggle && Game.localized != (text.font== rusFont)) {
			SetLanguage (Game.localized);
		}
	}
}
