// Stand-in for the NGUI interface kit: labels, sliders, buttons and tweens as plain state.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	float current = 1f;
	/// <summary>Run when the value changes while the slider is active in the hierarchy.</summary>
	public List<Action> onChange = new List<Action>();

	public float value
	{
		get => current;
		set
		{
			if (value == current) return;
			current = value;
			if (gameObject.activeInHierarchy) foreach (Action handler in onChange) handler();
		}
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

/// <summary>While enabled, plays from `from` to `to` over `duration` after `delay`, on unscaled time, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
	float elapsed;
	public float duration = 1f, delay;

	protected abstract void Apply(float factor);

	void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		if (elapsed < delay) return;
		float factor = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		Apply(factor);
		if (factor >= 1f) enabled = false;
	}

	public void ResetToBeginning()
	{
		elapsed = 0;
		Apply(0);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Apply(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
}

public class TweenColor : UITweener
{
	public Color from = new Color(1, 1, 1), to = new Color(1, 1, 1), value = new Color(1, 1, 1);
	protected override void Apply(float factor) => value = Color.Lerp(from, to, factor);
}
