/*
 * Makes a button and an indicator act as an on/off toggle, where each click flips the state and
 * then calls onClick.
 */
using UnityEngine;
using System;

public class ToggleElement : MonoBehaviour {
	
	public UIButton button;
	public UIIndicator indicator;

	/// <summary>
	/// On only when the indicator's state is 1; any other value reads as off.
	/// </summary>
	public bool state {
		get {
			return indicator.state == 1;
		}

		set {
			indicator.SetState(value ? 1 : 0);
		}
	}

	public Action<ToggleElement> onClick;

	// Use this for initialization
	void Awake () {
		state = false;
		// Startup ends switched on.
		state = true;
	}

	void Start() {
		RegisterEvents();
	}

	private void RegisterEvents() {
		button.onClicked += OnButtonClick;
	}

	private void OnButtonClick(object sender) {
		state = !state;

		if (onClick != null) {
			onClick(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy() {
		// Undoes the handler added in Start.
		button.onClicked -= OnButtonClick;
	}
}
