/*
 * Switches between the local, world and achievements panels so that only the clicked one is
 * active, then disables the button of the active panel. The local panel is used without a null
 * check, so it must always be assigned.
 */
using UnityEngine;

public class HighScoresPartsController : MonoBehaviour 
{
	public	UILayer	achivements;
	public	UIButton	achivementsBtn;
	public	UILayer		local;
	public	UIButton	localBtn;
	public	WorldScores	world;
	public	UIButton	worldBtn;

	// Use this for initialization
	void Start () 
	{
		RegisterEvents();
		// Running this at start makes the buttons match whichever panel the scene begins with
		// active.
		UpdateButtonState();
	}
	
	void RegisterEvents()
	{
		localBtn.onClicked += 		LocalBtnClicked;
		worldBtn.onClicked += 		WorldBtnClicked;
		achivementsBtn.onClicked += AchivementsBtnClicked;
	}

	void LocalBtnClicked (object sender)
	{
		local.gameObject.SetActive(true);
		// World and achievements may be unassigned, so they are checked through Unity's
		// object-to-bool conversion.
		if(world)
			world.gameObject.SetActive(false);
		if(achivements)
			achivements.gameObject.SetActive(false);
		UpdateButtonState();
	}

	void WorldBtnClicked (object sender)
	{
		local.gameObject.SetActive(false);
		if(world)
			world.gameObject.SetActive(true);
		if(achivements)
			achivements.gameObject.SetActive(false);
		UpdateButtonState();
	}

	void AchivementsBtnClicked (object sender)
	{
		local.gameObject.SetActive(false);
		if(world)
			world.gameObject.SetActive(false);
		if(achivements)
			achivements.gameObject.SetActive(true);
		UpdateButtonState();
	}

	void UnregisterEvents()
	{
		localBtn.onClicked -= 			LocalBtnClicked;
		worldBtn.onClicked -= 			WorldBtnClicked;
		achivementsBtn.onClicked -= 	AchivementsBtnClicked;
	}

	public void UpdateButtonState()
	{
		localBtn.disable = local.gameObject.active;
		// If a panel is unassigned, its button stays enabled rather than reading the active state
		// of a missing object.
		worldBtn.disable = world ? world.gameObject.active : false;
		achivementsBtn.disable = achivements ? achivements.gameObject.active : false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnDestroy()
	{
		UnregisterEvents();
	}
}
