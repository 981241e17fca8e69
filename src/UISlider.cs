/*
 * A horizontal touch slider: a handle whose x position follows a progress value between 0 and 1,
 * shown through a UIProgressBar. SetEvent turns touch phases into focus changes, progress updates
 * with an onMove callback, and an onPressed callback on release or cancel. Contains hit-tests
 * against a rectangle of the given size centred on the element's position.
 */
using System;
using UnityEngine;

public class UISlider : UIElement, UIEventListener
{
	private bool isDisabled;
	private bool isFocused;
	public Action<UISlider> onMove;
	public Action<UISlider> onPressed;
	private float progress;
	public UIProgressBar progressBar;
	public Vector2 size;
	public UIView sliderView;
	private Vector3 directionCache = Vector3.zero;
	private Vector2 planeSizeCache = Vector2.zero;

	public Vector2 planeSize
	{
		get
		{
			// Zero marks the cache as unread, so a plane of zero size is read again on each
			// access.
			if (planeSizeCache == Vector2.zero)
			{
				planeSizeCache = progressBar.GetComponent<MutablePlaneEditor>().size;
			}
			return planeSizeCache;
		}
	}

	public Vector3 direction
	{
		get
		{
			if (directionCache == Vector3.zero)
			{
				directionCache = progressBar.GetComponent<MutablePlaneEditor>().uvAnchor != 0 ? Vector3.right : Vector3.left;
			}
			return directionCache;
		}
	}

	public float barProgress
	{
		get
		{
			return progress;
		}
		set
		{
			progress = progressBar.progress = value;
			RecalculatePositions();
		}
	}

	public override bool show
	{
		get
		{
			return base.show;
		}
		set
		{
			base.show = value;
		}
	}

	public bool disable
	{
		get
		{
			return isDisabled;
		}
		set
		{
			isDisabled = value;
		}
	}

	private Rect bound
	{
		get
		{
			Vector3 center = position;
			return new Rect(center.x - size.x / 2f, center.y - size.y / 2f, size.x, size.y);
		}
	}

	public int order
	{
		get
		{
			return depth;
		}
	}

	public bool Contains(Ray ray)
	{
		return !isDisabled && show && bound.Contains(ray.origin);
	}

	public bool SetEvent(UITouch touch)
	{
		switch (touch.phase)
		{
		case TouchPhase.Began:
			isFocused = true;
			break;
		case TouchPhase.Moved:
		{
			if (!isFocused)
			{
				break;
			}
			// Progress is the touch's x distance from the bar's origin over the plane width: touch
			// x 3, bar x 0 and width 4 give 0.75.
			float offset = touch.ray.origin.x - progressBar.position.x;
			barProgress = Mathf.Clamp01(offset / planeSize.x);
			if (onMove != null)
			{
				onMove(this);
			}
			break;
		}
		case TouchPhase.Ended:
			// A release fires onPressed only inside the bounds, whereas a cancel below fires it
			// regardless of position.
			if (isFocused)
			{
				if (bound.Contains(touch.ray.origin))
				{
					OnPressed();
					RecalculatePositions();
				}
				isFocused = false;
			}
			break;
		case TouchPhase.Canceled:
			if (isFocused)
			{
				OnPressed();
				RecalculatePositions();
				isFocused = false;
			}
			break;
		}
		return true;
	}

	private void OnDrawGizmos()
	{
		if (show)
		{
			Gizmos.color = Color.blue;
			Gizmos.DrawWireCube(position, new Vector3(size.x, size.y, 0f));
		}
	}

	private void OnPressed()
	{
		if (onPressed != null)
		{
			onPressed(this);
		}
	}

	private void RecalculatePositions()
	{
		Vector3 pos = position;
		// The handle sits progress times the plane width from the bar, on the side opposite
		// direction: with a left direction, width 4 and progress 0.5 it lands at bar x + 2.
		pos.x = progressBar.position.x + progress * planeSize.x * -direction.x;
		position = pos;
	}
}
