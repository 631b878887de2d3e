using UnityEngine;

/// <summary>
/// Bobs the attached transform up and down on a sine wave while movement input is held.
/// </summary>
public class HeadMotion : MonoBehaviour 
{
	
	private float timer=0.0f;
	public float bobbingSpeed = 0.18f;
	public float bobbingAmount = 0.2f;
	
	public float midpoint = 2.0f;

	void Update () 
	{
		float waveslice = 0.0f;

		
		float horizontal = Input.GetAxis ("Horizontal"); 
		float vertical = Input.GetAxis ("Vertical");
		
		// reset the timer if we are not trying to move
		if (Mathf.Abs (horizontal) == 0f && Mathf.Abs (vertical) == 0f)
		{
			// With no input the phase restarts at zero, so the next step always begins from
			// midpoint.
			timer = 0.0f;
		}	
		else
		{
			waveslice = Mathf.Sin(timer);
			// Advances per frame, not per second, so bob speed depends on frame rate.
			timer = timer + bobbingSpeed;
			
			// Wraps the phase into 0..2π to keep the float small.
			if (timer > Mathf.PI * 2)
			{
				timer = timer - (Mathf.PI * 2);
			}
		}
		
		// reset the y-position of the parent when we are idle,
		// apply waveslice to y when we are trying to move.
		if (waveslice != 0)
		{
			float translateChange = waveslice * bobbingAmount;
			
			float totalAxes = Mathf.Abs (horizontal) + Mathf.Abs (vertical);
			
			// Diagonal input sums to up to 2; clamping keeps the amplitude at most bobbingAmount.
			totalAxes = Mathf.Clamp (totalAxes, 0.0f, 1.0f);
			
			translateChange = totalAxes * translateChange;
			
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, midpoint+translateChange, this.transform.localPosition.z);

			
			
		}
		else
		{
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, midpoint, this.transform.localPosition.z);
		}
	}
}
