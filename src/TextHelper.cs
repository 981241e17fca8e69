/*
 * Fills the right label with the text and the left with enough zeros to reach the set length.
 */
using UnityEngine;

public class TextHelper : MonoBehaviour {

	public UIText left;
	public int lenght;
	public UIText right;
	public string text;

	[ContextMenu("Apply")]
	public void ApplyHelper() {
		int symbols = text.Length;

		right.text = text;
		left.text = string.Empty;

		// When the text is already that long or longer, no zeros are added.
		for (int i=0; i<lenght - symbols; i++) {
			left.text += "0";
		}
	}
}
