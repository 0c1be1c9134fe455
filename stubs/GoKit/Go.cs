// Stand-in for GoKit's tweens: Go.to tweens named float or Color properties and fields of a target over scaled time, ticked each frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Go : MonoBehaviour
{
	private static Go instance;
	private readonly List<GoTween> tweens = new List<GoTween>();

	/// <summary>
	/// Go.to here starts the tween at once and always ticks it in Update by Time.deltaTime; GoKit
	/// also lets a tween pause or run on other update types.
	/// </summary>
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		if (!instance)
		{
			instance = new GameObject("GoKit").AddComponent<Go>();
		}

		var tween = new GoTween(target, duration, config);
		instance.tweens.Add(tween);
		return tween;
	}

	public static void killAllTweensWithTarget(object target)
	{
		if (instance)
		{
			instance.tweens.RemoveAll(t => t.target == target);
		}
	}

	private void Update()
	{
		foreach (var tween in tweens.ToArray())
		{
			if (tweens.Contains(tween) && tween.Tick(Time.deltaTime))
			{
				tweens.Remove(tween);
				tween.Complete();
			}
		}
	}
}

public class AbstractGoTween
{
}

public class GoTween : AbstractGoTween
{
	internal readonly object target;
	private readonly float duration;
	private readonly GoTweenConfig config;
	private readonly List<object> startValues = new List<object>();
	private readonly List<Action<object, object>> setters = new List<Action<object, object>>();
	private float elapsed;

	internal GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;

		foreach (var property in config.properties)
		{
			var member = Member(property.name);
			startValues.Add(member.GetValue(target));
			setters.Add(member.SetValue);
		}
	}

	/// <returns>True once the tween has reached its end.</returns>
	internal bool Tick(float deltaTime)
	{
		elapsed += deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;

		for (int i = 0; i < config.properties.Count; i++)
		{
			var property = config.properties[i];
			var start = startValues[i];
			var end = property.isRelative ? Add(start, property.end) : property.end;
			var value = start is Color from ? (object)Color.Lerp(from, (Color)end, t) : Mathf.Lerp((float)start, (float)end, t);
			setters[i](target, value);
		}

		return t >= 1f;
	}

	internal void Complete()
	{
		if (config.completeHandler != null)
		{
			config.completeHandler(this);
		}
	}

	private static object Add(object a, object b)
	{
		if (a is Color c)
		{
			var d = (Color)b;
			return new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a);
		}

		return (float)a + (float)b;
	}

	private (Func<object, object> GetValue, Action<object, object> SetValue) Member(string name)
	{
		var type = target.GetType();
		var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);

		if (property != null)
		{
			return (property.GetValue, property.SetValue);
		}

		var field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
		return (field.GetValue, field.SetValue);
	}
}

/// <summary>
/// Only floatProp, colorProp and onComplete exist here, and values change linearly; GoKit's config
/// also sets easing, delay and loops.
/// </summary>
public class GoTweenConfig
{
	internal struct Property
	{
		public string name;
		public object end;
		public bool isRelative;
	}

	internal readonly List<Property> properties = new List<Property>();
	internal Action<AbstractGoTween> completeHandler;

	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		properties.Add(new Property { name = propertyName, end = endValue, isRelative = isRelative });
		return this;
	}

	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		properties.Add(new Property { name = propertyName, end = endValue, isRelative = isRelative });
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		completeHandler = onComplete;
		return this;
	}
}
