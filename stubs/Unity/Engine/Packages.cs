// Stand-ins for the client packages the scripts use: DOTween (tweens that really move their target over engine
// time, then call OnComplete), DoozyUI (UI elements shown and hidden by name and category), TextFx (animated text),
// Facebook (a sign-in service: never logged in, answers with an error or cancelled), the 2DxFX sprite effects,
// PUN's InRoomChat, CubeLerp (state only), the Gamekit3D commands (a transformer runs over its duration).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal float duration, elapsed;
		internal Object target;
		internal TweenCallback onComplete;
		internal bool killed;
		internal abstract void Apply(float t);
		internal static float OutQuad(float t) => 1f - (1f - t) * (1f - t);
		internal T Start<T>() where T : Tween
		{
			Engine.tickers.Add(() =>
			{
				if (killed || target == null) return false;
				elapsed += Time.deltaTime;
				float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
				Apply(t);
				if (t < 1f) return true;
				onComplete?.Invoke();
				return false;
			});
			return (T)this;
		}
		public void Kill(bool complete = false) { if (complete) Apply(1f); killed = true; }
	}

	public class Tweener : Tween
	{
		internal Action<float> apply;
		internal override void Apply(float t) => apply(t);
	}

	public sealed class Sequence : Tween
	{
		internal Action<float> apply;
		internal override void Apply(float t) => apply(t);
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		static T Make<T>(Object target, float duration, Action<float> apply) where T : Tween, new()
		{
			var tw = new T { target = target, duration = duration };
			if (tw is Tweener a) a.apply = apply; else (tw as Sequence).apply = apply;
			return tw.Start<T>();
		}
		static Core.TweenerCore<Vector3, Vector3, Plugins.Options.VectorOptions> MakeCore(Object target, float duration, Action<float> apply)
			=> Make<Core.TweenerCore<Vector3, Vector3, Plugins.Options.VectorOptions>>(target, duration, apply);

		public static Core.TweenerCore<Vector3, Vector3, Plugins.Options.VectorOptions> DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 from = t.position;
			return MakeCore(t, duration, k => t.position = Vector3.LerpUnclamped(from, endValue, Tween.OutQuad(k)));
		}
		public static Core.TweenerCore<Vector3, Vector3, Plugins.Options.VectorOptions> DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 from = t.localPosition;
			return MakeCore(t, duration, k => t.localPosition = Vector3.LerpUnclamped(from, endValue, Tween.OutQuad(k)));
		}
		public static Core.TweenerCore<Quaternion, Quaternion, Plugins.Options.NoOptions> DORotateQuaternion(this Transform t, Quaternion endValue, float duration)
		{
			Quaternion from = t.rotation;
			return Make<Core.TweenerCore<Quaternion, Quaternion, Plugins.Options.NoOptions>>(t, duration, k => t.rotation = Quaternion.Slerp(from, endValue, Tween.OutQuad(k)));
		}
		/// <summary>Jumps to the local end value: the height rises and falls numJumps times by jumpPower.</summary>
		public static Sequence DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			Vector3 from = t.localPosition;
			return Make<Sequence>(t, duration, k =>
			{
				float phase = k * Math.Max(1, numJumps);
				float arc = k >= 1f ? 0f : jumpPower * (float)Math.Sin(Math.PI * (phase - Math.Floor(phase)));
				t.localPosition = Vector3.LerpUnclamped(from, endValue, k) + new Vector3(0, arc, 0);
			});
		}
		/// <summary>Shakes the rotation, less and less, and ends where it started.</summary>
		public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			Quaternion from = t.localRotation;
			return Make<Tweener>(t, duration, k =>
				t.localRotation = k >= 1f ? from : from * Quaternion.Euler(UnityEngine.Random.insideUnitSphere * strength * (fadeOut ? 1f - k : 1f)));
		}
		public static Tweener DOFade(this UnityEngine.UI.Graphic g, float endValue, float duration)
		{
			float from = g.color.a;
			return Make<Tweener>(g, duration, k => g.color = new Color(g.color.r, g.color.g, g.color.b, Mathf.Lerp(from, endValue, k)));
		}
		public static Tweener DOFade(this TMPro.TextMeshPro g, float endValue, float duration)
		{
			float from = g.color.a;
			return Make<Tweener>(g, duration, k => g.color = new Color(g.color.r, g.color.g, g.color.b, Mathf.Lerp(from, endValue, k)));
		}
	}
}

namespace DG.Tweening.Core
{
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct { }
}

namespace DG.Tweening.Plugins.Options
{
	public struct VectorOptions { }
	public struct NoOptions { }
}

namespace DoozyUI
{
	/// <summary>A panel shown and hidden by name and category.</summary>
	public class UIElement : MonoBehaviour
	{
		public string elementName = "";
		public string elementCategory = "";
		public UnityEvent OnInAnimationsFinish = new UnityEvent();
		public UnityEvent OnOutAnimationsFinish = new UnityEvent();
		public bool isVisible => gameObject.activeSelf;
	}

	public static class UIManager
	{
		static IEnumerable<UIElement> Elements(string name, string category) => Engine.AllObjects()
			.SelectMany(g => g.GetComponents<UIElement>()).Where(e => e.elementName == name && e.elementCategory == category).ToList();
		public static void ShowUiElement(string elementName, string elementCategory = "Uncategorized", bool instantAction = false)
		{
			foreach (var e in Elements(elementName, elementCategory)) { e.gameObject.SetActive(true); e.OnInAnimationsFinish.Invoke(); }
		}
		public static void HideUiElement(string elementName, string elementCategory = "Uncategorized", bool instantAction = false)
		{
			foreach (var e in Elements(elementName, elementCategory)) { e.gameObject.SetActive(false); e.OnOutAnimationsFinish.Invoke(); }
		}
	}
}

namespace TextFx
{
	/// <summary>Text with an animation: the animation takes one second after its delay, then calls back.</summary>
	public class TextFxUGUI : UnityEngine.UI.Text
	{
		public TextFxAnimationManager AnimationManager = new TextFxAnimationManager();
		public void SetText(string text) => this.text = text;
	}

	[Serializable]
	public class TextFxAnimationManager
	{
		public int playCount;
		public void PlayAnimation(float delay = 0f, int animationIndex = 0) => playCount++;
		public void PlayAnimation(float delay, Action onFinish) { playCount++; Engine.After(delay + 1f, onFinish); }
	}
}

namespace GUIAnimator
{
	/// <summary>Namespace only: no script calls into it.</summary>
	public class GUIAnim : MonoBehaviour { }
}

namespace Facebook.Unity
{
	public enum HttpMethod { GET, POST, DELETE }
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}
	public interface IGraphResult : IResult { Texture2D Texture { get; } }
	public interface IAppRequestResult : IResult { string RequestID { get; } }

	class Result : IGraphResult, IAppRequestResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult => "";
		public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
		public Texture2D Texture => null;
		public string RequestID => null;
	}

	/// <summary>The sign-in service is not here: never logged in; API answers an error, AppRequest cancelled.</summary>
	public static class FB
	{
		public static bool IsLoggedIn => false;
		public static bool IsInitialized => true;
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null) =>
			Engine.After(0f, () => callback?.Invoke(new Result { Error = "Facebook is not available" }));
		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
			int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null) =>
			Engine.After(0f, () => callback?.Invoke(new Result { Cancelled = true }));
	}
}

/// <summary>2DxFX sprite effects: enabled or not, nothing drawn.</summary>
public class _2dxFX_Jelly : MonoBehaviour { }
public class _2dxFX_Lightning : MonoBehaviour { }
public class _2dxFX_Frozen : MonoBehaviour { }
public class _2dxFX_BurningFX : MonoBehaviour { }

/// <summary>PUN's chat box: keeps the lines it is given.</summary>
public class InRoomChat : MonoBehaviour
{
	public List<string> messages = new List<string>();
	public void AddLine(string newLine) => messages.Add(newLine);
}

/// <summary>A movement script from an asset pack: only switched on and off.</summary>
public class CubeLerp : MonoBehaviour { }

namespace Gamekit3D.GameCommands
{
	public enum GameCommandType { None, Activate, Deactivate, Open, Close, Spawn, Destroy, Start, Stop }

	public abstract class GameCommandHandler : MonoBehaviour
	{
		public abstract void OnInteraction();
	}

	/// <summary>Sends its command type to its receiver (the object with the GameCommandReceiver).</summary>
	public class SendGameCommand : MonoBehaviour
	{
		public GameCommandType interactionType;
		public GameObject interactiveObject;
		public void Send() { if (interactiveObject != null) interactiveObject.SendMessage("Receive", interactionType, SendMessageOptions.DontRequireReceiver); }
	}

	/// <summary>Moves its object along accelCurve when a command reaches it: PerformTransform from 0 to 1 over duration.</summary>
	public abstract class SimpleTransformer : GameCommandHandler
	{
		public AnimationCurve accelCurve = AnimationCurve.Linear(0, 0, 1, 1);
		public float duration = 1f;
		public abstract void PerformTransform(float position);
		public override void OnInteraction() => StartCoroutine(Run());
		System.Collections.IEnumerator Run()
		{
			for (float t = 0; t < duration; t += Time.deltaTime)
			{
				PerformTransform(t / duration);
				yield return null;
			}
			PerformTransform(1f);
		}
	}
}
