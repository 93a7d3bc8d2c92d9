/*
 * Shows the in-game hour and a sun icon for the SUN day state or a moon for any other; Start
 * subscribes to both changes and runs each handler once so the display starts current.
 */
using Menu;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using UnityLogger;

public class TimeViewUIController : MonoBehaviour
{
	static ILog Log;
	static TimeViewUIController()
	{
		Log = LogManager.GetLogger("TimeViewUIController");
	}
    [SerializeField] private TextMeshProUGUI _time;
	[SerializeField] private Image _image;
	[SerializeField] private Sprite _sun;
	[SerializeField] private Sprite _moon;

	void Start()
	{
		TimeOfDay.Instance.State.AddChangeListener(OnDayStateChanged);
		OnDayStateChanged();
		GameController.NormalizedTime.AddChangeListener(OnTimeChanged);
		OnTimeChanged();
	}

	void OnTimeChanged()
	{
		// Truncates to a whole hour: with 24 hours and normalized time 0.76 this shows 18.
		_time.text = ((int)(GameController.NormalizedTime.Get() * GameController.Day.hours)).ToString();
	}

	void OnDayStateChanged()
	{
		if (TimeOfDay.Instance.State.Get() == DayState.SUN)
			_image.sprite = _sun;
		else
			_image.sprite = _moon;
	}
}
