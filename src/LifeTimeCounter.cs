using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The next-life timer on the "LifeOver" prefab: it shows the time left until LIFEOVERTIME and,
/// once that has passed, gives back the lives and closes.
/// </summary>
public class LifeTimeCounter : MonoBehaviour
{
	public Text timeLeft;

	public static DateTime NextLifeTime {
		get { return StaticValues.LIFEOVERTIME; }
		set { StaticValues.LIFEOVERTIME = value; }
	}

	public static DateTime AddTimeToCurrentTime(int hours, int minutes, int seconds)
	{
		return DateTime.UtcNow.Add (new TimeSpan (hours, minutes, seconds));
	}

	void OnEnable()
	{
		Update ();
	}

	void Update()
	{
		TimeSpan remaining = StaticValues.RemainingTime;
		if (remaining > TimeSpan.Zero) {
			timeLeft.text = ((int)remaining.TotalMinutes).ToString ("00") + ":" + remaining.Seconds.ToString ("00");
		} else {
			StaticValues.LifeCount = 3;
			Destroy (gameObject);
		}
	}
}
