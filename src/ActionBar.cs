/*
 * Shows at most one action button for the selected plane, opens the size menu Game asks for and
 * flashes error marks. Game drives it through Refresh, the menu setters and the error coroutines.
 * The Buttons report presses back through OnButtonUp, which either opens a menu here or starts the
 * matching coroutine on Game's instance, so that work runs on Game's object and does not depend on
 * the bar staying active.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The selected plane's action button, size menus and error marks. It is the receiver of its
/// Buttons and passes their presses on to Game's handlers; size button k (from 1) of a menu
/// passes size k.
/// </summary>
public class ActionBar : MonoBehaviour {

	/// <summary>
	/// Refresh maps only Service, Bus, Bags, Package, Meal, Gas, DeIce and TakeOff to a button;
	/// Clear, Park, Atention, ServiceAtention and Ready leave the bar empty.
	/// </summary>
	public enum actions {
		Clear,
		Park,
		Atention,
		ServiceAtention,
		Service,
		Bus,
		Bags,
		Package,
		Meal,
		Gas,
		DeIce,
		Ready,
		TakeOff
	}

	/// <summary>
	/// This is the number of seconds a mark stays up. With Unity's scaled WaitForSeconds, a mark
	/// shown while time is paused stays up until time runs again.
	/// </summary>
	private const float ERROR_TIME = 1f;

	public Button serviceButton, busButton, bagsButton, packageButton, mealButton, gasButton, deIceButton, takeOffButton;
	public GameObject busMenu, cargoMenu, mealMenu, gasMenu;
	public Button[] busSizes, cargoSizes, mealSizes, gasSizes;
	public GameObject busErrorMark, cargoErrorMark, mealErrorMark, gasErrorMark;

	// Hides at the call itself, so Game.GameOver's call without StartCoroutine hides the bar too.
	public IEnumerator ResetAll() {
		foreach (Button button in new Button[] { serviceButton, busButton, bagsButton, packageButton, mealButton, gasButton, deIceButton, takeOffButton }) {
			button.gameObject.SetActive(false);
		}
		foreach (GameObject part in new GameObject[] { busMenu, cargoMenu, mealMenu, gasMenu, busErrorMark, cargoErrorMark, mealErrorMark, gasErrorMark }) {
			part.SetActive(false);
		}
		// Done is an already finished iterator, returned so a caller may still hand the result to
		// StartCoroutine.
		return Done();
	}

	public IEnumerator Refresh(actions action) {
		// Everything is hidden first, so a previous plane's button, an open size menu or an error
		// mark never stays beside the new button.
		ResetAll();
		Button button = ButtonFor(action);
		if (button != null) button.gameObject.SetActive(true);
		return Done();
	}

	public void SetBusMenuState(bool open) { busMenu.SetActive(open); }
	public void SetCargoMenuState(bool open) { cargoMenu.SetActive(open); }
	public void SetGasMenuState(bool open) { gasMenu.SetActive(open); }
	public void SetMealMenuState(bool open) { mealMenu.SetActive(open); }

	public IEnumerator BusError() { return ShowError(busErrorMark); }
	public IEnumerator BoxError() { return ShowError(cargoErrorMark); }
	public IEnumerator GasError() { return ShowError(gasErrorMark); }
	public IEnumerator MealError() { return ShowError(mealErrorMark); }

	IEnumerator ShowError(GameObject mark) {
		// This does nothing until the caller passes the iterator to StartCoroutine. A second error
		// of the same kind within ERROR_TIME is hidden when the first one's wait ends, not a full
		// second after the second error.
		mark.SetActive(true);
		yield return new WaitForSeconds(ERROR_TIME);
		mark.SetActive(false);
	}

	static IEnumerator Done() {
		yield break;
	}

	Button ButtonFor(actions action) {
		switch (action) {
		case actions.Service: return serviceButton;
		case actions.Bus: return busButton;
		case actions.Bags: return bagsButton;
		case actions.Package: return packageButton;
		case actions.Meal: return mealButton;
		case actions.Gas: return gasButton;
		case actions.DeIce: return deIceButton;
		case actions.TakeOff: return takeOffButton;
		default: return null;
		}
	}

	void OnButtonUp(Button button) {
		// Like the planes and nodes, the bar takes no presses while the game is paused.
		if (Time.timeScale == 0f) return;
		Game game = Game.instance;
		// k is the pressed button's place in a sizes array counted from 1, and 0 when the button
		// is absent because IndexOf gives -1. The first array holding the button wins, and a
		// button in no list is ignored.
		int k;
		if (button == bagsButton) game.StartCoroutine(game.BagButtonPressed());
		else if (button == deIceButton) game.StartCoroutine(game.DeIceButtonPressed());
		else if (button == serviceButton) game.StartCoroutine(game.ServiceButtonPressed());
		else if (button == takeOffButton) game.StartCoroutine(game.takeOffButtonPressed());
		else if (button == busButton) SetBusMenuState(true);
		else if (button == packageButton) SetCargoMenuState(true);
		else if (button == mealButton) SetMealMenuState(true);
		else if (button == gasButton) SetGasMenuState(true);
		else if ((k = Array.IndexOf(busSizes, button) + 1) > 0) game.StartCoroutine(game.BusButtonPressed(k));
		else if ((k = Array.IndexOf(cargoSizes, button) + 1) > 0) game.StartCoroutine(game.BoxButtonPressed(k));
		else if ((k = Array.IndexOf(mealSizes, button) + 1) > 0) game.StartCoroutine(game.MealButtonPressed(k));
		else if ((k = Array.IndexOf(gasSizes, button) + 1) > 0) game.StartCoroutine(game.GasButtonPressed(k));
	}
}
