/*
 * Implements a one-axis slider: an indicator dragged by mouse or touch between two end points,
 * whose position is turned into a value from 0 to 1. Awake orders the end points so the minimum
 * has the smaller coordinate on the chosen axis. Pressing the indicator's Button2 starts a slide
 * and raises OnSlideBegin; while sliding, each Update clamps the indicator to the pointer,
 * recomputes the value, redraws the child Meter and raises OnSliding; releasing raises OnSlideEnd.
 * SetValue positions the indicator from a value without raising any event.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{
	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1
	}

	public delegate void SliderEventHandler(float value);

	/// <summary>
	/// Last computed value in 0 to 1; it changes only in CalculateValue and SetValue.
	/// </summary>
	private float currentValue;

	public float displacementUnit;

	public Transform indicator;

	private bool isSliding;

	public Transform maxPoint;

	private Vector3 maxPosition;

	public Transform minPoint;

	private Vector3 minPosition;

	public Orientation orientation;

	private Meter sliderMeter;

	public event SliderEventHandler OnSlideBegin;

	public event SliderEventHandler OnSliding;

	public event SliderEventHandler OnSlideEnd;

	private void Awake()
	{
		sliderMeter = gameObject.GetComponentInChildren<Meter>();
		if (orientation == Orientation.Horizontal)
		{
			// Swapping reversed points keeps minPosition below maxPosition on the axis, which the
			// Mathf.Clamp calls in Update and MoveIndicator need as their min and max.
			if (minPoint.position.x > maxPoint.position.x)
			{
				minPosition = maxPoint.position;
				maxPosition = minPoint.position;
			}
			else
			{
				minPosition = minPoint.position;
				maxPosition = maxPoint.position;
			}
		}
		if (orientation == Orientation.Vertical)
		{
			if (minPoint.position.y > maxPoint.position.y)
			{
				minPosition = maxPoint.position;
				maxPosition = minPoint.position;
			}
			else
			{
				minPosition = minPoint.position;
				maxPosition = maxPoint.position;
			}
		}
	}

	private void Update()
	{
		// The mouse branch runs while the left button is held; the touch branch below runs only on
		// frames where the first touch has moved.
		if (isSliding && Input.GetMouseButton(0))
		{
			Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 position = indicator.position;
			if (orientation == Orientation.Horizontal)
			{
				position.x = Mathf.Clamp(pointer.x, minPosition.x, maxPosition.x);
			}
			else if (orientation == Orientation.Vertical)
			{
				position.y = Mathf.Clamp(pointer.y, minPosition.y, maxPosition.y);
			}
			indicator.transform.position = position;
			CalculateValue();
			sliderMeter.UpdateMeter(currentValue);
			if (this.OnSliding != null)
			{
				this.OnSliding(currentValue);
			}
		}
		if (!isSliding || Input.touchCount <= 0 || Input.GetTouch(0).phase != TouchPhase.Moved)
		{
			return;
		}
		Vector3 touchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
		Vector3 newPosition = indicator.position;
		if (orientation == Orientation.Horizontal)
		{
			newPosition.x = Mathf.Clamp(touchPoint.x, minPosition.x, maxPosition.x);
		}
		else if (orientation == Orientation.Vertical)
		{
			newPosition.y = Mathf.Clamp(touchPoint.y, minPosition.y, maxPosition.y);
		}
		indicator.transform.position = newPosition;
		CalculateValue();
		sliderMeter.UpdateMeter(currentValue);
		if (this.OnSliding != null)
		{
			this.OnSliding(currentValue);
		}
	}

	/// <summary>
	/// Shifts the indicator by delta along the slider axis, clamped to the end points; it does not
	/// recompute currentValue or redraw the meter.
	/// </summary>
	private void MoveIndicator(Vector2 delta)
	{
		if (orientation == Orientation.Horizontal)
		{
			Vector3 position = indicator.transform.position;
			position += new Vector3(delta.x, 0f, 0f);
			position.x = Mathf.Clamp(position.x, minPosition.x, maxPosition.x);
			indicator.transform.position = position;
		}
		else if (orientation == Orientation.Vertical)
		{
			Vector3 position = indicator.transform.position;
			position += new Vector3(0f, delta.y, 0f);
			position.y = Mathf.Clamp(position.y, minPosition.y, maxPosition.y);
			indicator.transform.position = position;
		}
	}

	private void CalculateValue()
	{
		if (orientation == Orientation.Horizontal)
		{
			// Distance from the minimum over the full span: with min x -2, max x 2 and indicator x
			// 1, the value is 3 / 4 = 0.75.
			currentValue = Mathf.Clamp01(Mathf.Abs(indicator.position.x - minPosition.x) / Mathf.Abs(maxPosition.x - minPosition.x));
		}
		else if (orientation == Orientation.Vertical)
		{
			currentValue = Mathf.Clamp01(Mathf.Abs(indicator.position.y - minPosition.y) / Mathf.Abs(maxPosition.y - minPosition.y));
		}
	}

	private void OnButtonDown(Button2 button)
	{
		if (button == indicator.GetComponent<Button2>())
		{
			isSliding = true;
			if (this.OnSlideBegin != null)
			{
				this.OnSlideBegin(currentValue);
			}
		}
	}

	private void OnButtonUp(Button2 button)
	{
		if (button == indicator.GetComponent<Button2>())
		{
			isSliding = false;
			if (this.OnSlideEnd != null)
			{
				this.OnSlideEnd(currentValue);
			}
		}
	}

	public void SetValue(float value)
	{
		currentValue = value;
		// Values 0 and 1 snap exactly to the stored end points; others interpolate along the axis,
		// so a span from -2 to 2 with value 0.25 gives offset 1 and x = -1.
		if (value == 0f)
		{
			indicator.transform.position = minPosition;
		}
		else if (value == 1f)
		{
			indicator.transform.position = maxPosition;
		}
		else if (orientation == Orientation.Horizontal)
		{
			float offset = (maxPosition.x - minPosition.x) * value;
			indicator.transform.position = minPosition + new Vector3(offset, 0f, 0f);
		}
		else
		{
			float offset = (maxPosition.y - minPosition.y) * value;
			indicator.transform.position = minPosition + new Vector3(0f, offset, 0f);
		}
		sliderMeter.UpdateMeter(value);
	}

	public float GetValue()
	{
		return currentValue;
	}
}
