/*
 * Counts the time of day as whole seconds since dayStart.
 */
using UnityEngine;

public class TimeController : MonoBehaviour
{
	public int dayLength = 600;
	public int day;
	float dayStart;

	public int currentTime
	{
		get { return (int)(Time.time - dayStart); }
	}

	public void SetTime(int time, int day)
	{
		dayStart = Time.time - time;
		this.day = day;
	}

	public void ResetLoop()
	{
		// With dayLength 600 and currentTime 1300, day rises by 2 and currentTime becomes 100.
		while (currentTime >= dayLength)
		{
			day++;
			dayStart += dayLength;
		}
	}
}
