// Stand-in for NGUI's widgets, which can't be had here: only the members that src/ calls.
// Nothing is drawn; the widgets hold their values, and TweenPosition moves its object.
using System;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public string value;
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public bool value;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UISprite : MonoBehaviour
{
	public float fillAmount;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class TweenPosition : MonoBehaviour
{
	private Vector3 _from;
	private Vector3 _to;
	private float _duration;
	private float _elapsed;

	/// <summary>
	/// Moves go's localPosition from where it is to pos over duration seconds, reusing the tween on go.
	/// </summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		var tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween._from = go.transform.localPosition;
		tween._to = pos;
		tween._duration = duration;
		tween._elapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		_elapsed += Time.deltaTime;
		float t = Math.Min(1f, _elapsed / _duration);
		transform.localPosition = t >= 1f ? _to : new Vector3(_from.x + (_to.x - _from.x) * t, _from.y + (_to.y - _from.y) * t, _from.z + (_to.z - _from.z) * t);
		enabled = t < 1f;
	}
}
