/*
 * Each time the view is about to appear, shows the ru or en content object according to
 * Game.localized. Its button opens the store page through AdvertismentDialog.OpenAppStore.
 */
using UnityEngine;

public class AboutMenu : UIController
{
	public	GameObject       en;
	public	GameObject       ru;
	public UIButton gotoButton;
	
	void Start()
	{
		gotoButton.onClicked += OnGoTo;
	}

	void OnDestroy()
	{
		gotoButton.onClicked -= OnGoTo;
	}

	void Update () 
	{	
	}
	
	public override void ViewWillAppear()
	{
		ru.SetActive (Game.localized);
		en.SetActive (!Game.localized);
		base.ViewWillAppear ();
	}

	void OnGoTo (object sender)
	{
		AdvertismentDialog.OpenAppStore();
	}
}
