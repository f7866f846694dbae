// Stand-in for the iTween tweening plug-in, written from the game's calls in src/ (not from the plug-in itself).
using System.Collections;
using UnityEngine;

// Each call adds one iTween component to its target. The component advances its tween by Time.deltaTime
// in Update, so a time scale of 0 halts it, and it removes itself when done, leaving the exact final value.
// Every ease type eases linearly.
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutExpo, easeInOutBack, easeInBack, easeInOutSine }

	// What a tween drives. Alpha is the renderer material's color alpha. Value goes to the target's
	// scripts through SendMessage.
	enum Channel { Position, Scale, Rotation, Alpha, Value }

	// To goes from the start value to endValue. Offset, Shake and Punch add an offset on top of whatever
	// else moves the object: Offset grows to endValue, while Shake and Punch end at no offset.
	enum Kind { To, Offset, Shake, Punch }

	enum Loop { None, Loop, PingPong }

	Channel channel;
	Kind kind;
	Loop loop;
	float duration;
	float elapsed;
	Vector3 startValue;
	Vector3 endValue;
	Vector3 origin;
	Vector3 lastSet;
	string onUpdate;
	bool stopped;
	System.Random jitter = new System.Random(1);

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Channel.Position, Kind.Offset, Axes(args, 1f)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Channel.Position, Kind.To, Vector(args, "position", target.transform.position)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Channel.Scale, Kind.To, Vector(args, "scale", target.transform.localScale)); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Channel.Rotation, Kind.Offset, Axes(args, 360f)); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Channel.Rotation, Kind.Shake, Vector(args, "amount", Vector3.zero)); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Channel.Position, Kind.Shake, Vector(args, "amount", Vector3.zero)); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, args, Channel.Scale, Kind.Shake, Vector(args, "amount", Vector3.zero)); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Channel.Scale, Kind.Punch, Vector(args, "amount", Vector3.zero)); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Channel.Alpha, Kind.To, new Vector3(Number(args, "alpha", 0f), 0f, 0f)); }

	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Vector3 scale = target.transform.localScale;
		Vector3 amount = Vector(args, "amount", Vector3.one);
		Launch(target, args, Channel.Scale, Kind.To, new Vector3(scale.x * amount.x, scale.y * amount.y, scale.z * amount.z));
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Channel.Value, Kind.To, new Vector3(Number(args, "to", 0f), 0f, 0f));
		tween.startValue = new Vector3(Number(args, "from", 0f), 0f, 0f);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Halt();
		}
	}

	public static void Stop()
	{
		foreach (iTween tween in FindObjectsOfType<iTween>())
		{
			tween.Halt();
		}
	}

	static iTween Launch(GameObject target, Hashtable args, Channel channel, Kind kind, Vector3 endValue)
	{
		// A new tween towards a fixed value replaces any earlier one driving the same channel, as two
		// of them would otherwise pull against each other (a pulsing ScaleTo followed by a shrinking one).
		if (kind == Kind.To && channel != Channel.Value)
		{
			foreach (iTween other in target.GetComponents<iTween>())
			{
				if (!other.stopped && other.kind == Kind.To && other.channel == channel) other.Halt();
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.channel = channel;
		tween.kind = kind;
		tween.endValue = endValue;
		tween.duration = Number(args, "time", 1f);
		object loopType = Arg(args, "loopType");
		string loopName = loopType == null ? "" : loopType.ToString().ToLowerInvariant();
		tween.loop = loopName == "loop" ? Loop.Loop : loopName == "pingpong" ? Loop.PingPong : Loop.None;
		object onUpdate = Arg(args, "onupdate");
		tween.onUpdate = onUpdate == null ? null : onUpdate.ToString();
		tween.startValue = tween.Get();
		tween.origin = tween.startValue;
		tween.lastSet = tween.startValue;
		return tween;
	}

	void Halt()
	{
		stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		bool done = loop == Loop.None && elapsed >= duration - 0.0001f;
		Apply(done ? 1f : Fraction(), done);
		if (done) Halt();
	}

	float Fraction()
	{
		if (duration <= 0f) return 1f;
		if (loop == Loop.Loop)
		{
			elapsed %= duration;
			return elapsed / duration;
		}
		if (loop == Loop.PingPong)
		{
			elapsed %= duration * 2f;
			return elapsed <= duration ? elapsed / duration : 2f - elapsed / duration;
		}
		return Mathf.Clamp01(elapsed / duration);
	}

	void Apply(float f, bool done)
	{
		switch (kind)
		{
			case Kind.To:
				Set(done ? endValue : startValue + (endValue - startValue) * f);
				break;
			case Kind.Offset:
				AddOffset(done ? endValue : endValue * f);
				break;
			case Kind.Shake:
				AddOffset(done ? Vector3.zero : new Vector3(Jitter(endValue.x), Jitter(endValue.y), Jitter(endValue.z)) * (1f - f));
				break;
			case Kind.Punch:
				AddOffset(done ? Vector3.zero : endValue * (Mathf.Sin(f * Mathf.PI * 3f) * (1f - f)));
				break;
		}
	}

	// Whatever else moved the object since the last frame shifts the origin, so this tween's offset
	// composes with other movement, and with no other movement the final value is origin + offset exactly.
	void AddOffset(Vector3 offset)
	{
		origin += Get() - lastSet;
		lastSet = origin + offset;
		Set(lastSet);
	}

	float Jitter(float amount)
	{
		return amount * ((float)jitter.NextDouble() * 2f - 1f);
	}

	Vector3 Get()
	{
		switch (channel)
		{
			case Channel.Position: return transform.position;
			case Channel.Scale: return transform.localScale;
			case Channel.Rotation: return transform.localEulerAngles;
			case Channel.Alpha: return renderer == null ? Vector3.zero : new Vector3(renderer.material.color.a, 0f, 0f);
			default: return startValue;
		}
	}

	void Set(Vector3 value)
	{
		switch (channel)
		{
			case Channel.Position: transform.position = value; break;
			case Channel.Scale: transform.localScale = value; break;
			case Channel.Rotation: transform.localEulerAngles = value; break;
			case Channel.Alpha:
				if (renderer == null) break;
				Color color = renderer.material.color;
				color.a = value.x;
				renderer.material.color = color;
				break;
			case Channel.Value:
				if (onUpdate != null) gameObject.SendMessage(onUpdate, value.x);
				break;
		}
	}

	static object Arg(Hashtable args, string key)
	{
		if (args == null) return null;
		foreach (DictionaryEntry entry in args)
		{
			if (string.Equals(entry.Key as string, key, System.StringComparison.OrdinalIgnoreCase)) return entry.Value;
		}
		return null;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		object value = Arg(args, key);
		return value == null ? fallback : System.Convert.ToSingle(value);
	}

	static Vector3 Vector(Hashtable args, string key, Vector3 fallback)
	{
		object value = Arg(args, key);
		return value is Vector3 ? (Vector3)value : fallback;
	}

	// MoveBy and RotateBy take separate "x", "y" and "z" amounts, RotateBy in whole turns.
	static Vector3 Axes(Hashtable args, float unit)
	{
		return new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f)) * unit;
	}
}
