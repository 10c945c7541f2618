// Stand-in for iTween (a tweening kit): each tween is a component on its target that applies its end value when its time is up.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A tween added to its target by ColorTo, ScaleTo or ShakePosition. It counts scaled time in
/// Update and, once `time` has passed, applies the end value, sends its oncomplete message and
/// removes itself. The values are kept in plain fields (not the Hashtable) so a copied object
/// copies its tweens too.
/// </summary>
public class iTween : MonoBehaviour
{
	enum Kind { TweenColor, TweenScale, TweenShake }

	private Kind kind;
	private float time;
	private float elapsed;
	private bool finished;

	// The colour to reach, the scale to reach, or the shake's offset.
	private Color color;
	private Vector3 vector;
	// Where a shake puts the object back.
	private Vector3 startPosition;

	private string onComplete;
	private GameObject onCompleteTarget;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable table = new Hashtable();
		for(int i = 0; i + 1 < pairs.Length; i += 2)
			table[pairs[i]] = pairs[i + 1];
		return table;
	}

	/// <summary>
	/// Keys: r, g, b, time, oncomplete, oncompletetarget. The colour goes to the target's Renderer.
	/// </summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.TweenColor;
		tween.time = Convert.ToSingle(args["time"]);
		tween.color = new Color(Convert.ToSingle(args["r"]), Convert.ToSingle(args["g"]), Convert.ToSingle(args["b"]));
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.TweenScale;
		tween.time = time;
		tween.vector = scale;
	}

	/// <summary>
	/// Moves the target by amount now and puts it back where it was when the time is up.
	/// </summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.TweenShake;
		tween.time = time;
		tween.vector = amount;
		tween.startPosition = target.transform.position;
		target.transform.position = tween.startPosition + amount;
	}

	/// <summary>
	/// Stops the target's own tweens (not its children's) where they are.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach(iTween tween in target.GetComponents<iTween>())
		{
			if(!tween.finished)
			{
				tween.finished = true;
				Destroy(tween);
			}
		}
	}

	void Update()
	{
		if(finished)
			return;

		elapsed += Time.deltaTime;
		if(elapsed >= time)
			Finish();
	}

	void Finish()
	{
		finished = true;

		switch(kind)
		{
		case Kind.TweenColor:
			GetComponent<Renderer>().material.color = color;
			break;
		case Kind.TweenScale:
			transform.localScale = vector;
			break;
		case Kind.TweenShake:
			transform.position = startPosition;
			break;
		}

		if(!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
			onCompleteTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);

		Destroy(this);
	}
}
