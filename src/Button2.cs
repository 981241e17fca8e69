using UnityEngine;

/// <summary>
/// Button that can be disabled for good and whose on look (a child object) Toggle flips.
/// </summary>
public class Button2 : Button
{
	public GameObject onLook;

	private bool disabled;

	public void Disable()
	{
		disabled = true;
	}

	public void Toggle()
	{
		onLook.SetActive(!onLook.activeSelf);
	}

	protected override void Send(string message)
	{
		if (!disabled)
		{
			base.Send(message);
		}
	}
}
