/*
 * Shows the Rus child object and hides the Eng one when the language flag is true, and the reverse
 * otherwise. Changes apply only while this object is active, so OnEnable re-applies
 * Game.localized. With a toggle it follows click events; without one, each physics step re-applies
 * the flag whenever the Rus object's state disagrees with it.
 */
using UnityEngine;

public class LocalizationImageClient : MonoBehaviour {
	
	public ToggleElement localizationToggle;
	public GameObject englishObject;
	public GameObject russianObject;
	
	private bool localizationState;

	
	[ContextMenu("Initial Settings")]
	void CopyFromTextMesh() {
		if (englishObject == null) {
			// If Eng is missing, the catch leaves both fields unset.
			try {
				englishObject = transform.FindChild ("Eng").gameObject;
				russianObject = transform.FindChild ("Rus").gameObject;
			}catch{}
				}
								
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
		if (gameObject.active) {
			russianObject.SetActive(localized);
			englishObject.SetActive(!localized);
		}
	}
	
	void UnregisterEvents()
	{
		if ( localizationToggle )
		{
			localizationToggle.onClick -=OnToggle;
		}
	}

	void OnEnable()
	{
		SetLanguage(Game.localized);
	}
	
	void FixedUpdate () {
		if (!localizationToggle  && Game.localized != russianObject.active) {
			SetLanguage (Game.localized);
		}
	}
}
