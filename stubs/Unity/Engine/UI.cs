// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and TextMesh Pro: the widgets keep their state
// (texts, sprites, colours, fill, toggles); a button's onClick runs its listeners, persistent ones (wired in the
// scene, copied with a prefab onto its clone) first.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>A listener wired in the scene: a method of a target, called by name, with an optional argument.</summary>
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public string argument;
	}

	[Serializable]
	public class UnityEventBase
	{
		[SerializeField] internal List<PersistentCall> m_Calls = new List<PersistentCall>();
		/// <summary>Wires a listener as the scene editor does: it is copied with the prefab, pointing at the clone.</summary>
		public void AddPersistentListener(Object target, string methodName, string argument = null) =>
			m_Calls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
		protected void InvokePersistent(object arg)
		{
			foreach (var c in m_Calls.ToList())
			{
				if (c.target == null) continue;
				object a = c.argument ?? arg;
				if (c.target is GameObject g)
				{
					if (c.methodName == "SetActive") g.SetActive(a is bool b ? b : bool.Parse(a + ""));
					else g.SendMessage(c.methodName, a, SendMessageOptions.DontRequireReceiver);
				}
				else if (c.target is MonoBehaviour mb) Engine.Call(mb, c.methodName, a == null ? new object[0] : new[] { a });
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] List<UnityAction> m_Listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => (m_Listeners ??= new List<UnityAction>()).Add(call);
		public void RemoveListener(UnityAction call) => m_Listeners?.Remove(call);
		public void RemoveAllListeners() => m_Listeners?.Clear();
		public void Invoke()
		{
			InvokePersistent(null);
			foreach (var l in (m_Listeners ?? new List<UnityAction>()).ToList()) l();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => (m_Listeners ??= new List<UnityAction<T0>>()).Add(call);
		public void RemoveListener(UnityAction<T0> call) => m_Listeners?.Remove(call);
		public void RemoveAllListeners() => m_Listeners?.Clear();
		public void Invoke(T0 arg)
		{
			InvokePersistent(arg);
			foreach (var l in (m_Listeners ?? new List<UnityAction<T0>>()).ToList()) l(arg);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		[SerializeField] protected string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
		public bool fillClockwise = true;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>A player's press.</summary>
		public void Press() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;
		public bool isOn
		{
			get => m_IsOn;
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
		}
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[SerializeField] string m_Text = "";
		public SubmitEvent onEndEdit = new SubmitEvent();
		public string text { get => m_Text; set => m_Text = value ?? ""; }
		public Text textComponent;
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public float verticalNormalizedPosition = 1f, horizontalNormalizedPosition;
	}

	public class Scrollbar : Selectable
	{
		public float value, size = 1f;
	}

	public class CanvasScaler : MonoBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public ScaleMode uiScaleMode;
		public Vector2 referenceResolution = new Vector2(800, 600);
		public float matchWidthOrHeight;
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	/// <summary>Namespace only: no script calls into it.</summary>
	public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.Advertisements
{
	/// <summary>Namespace only: ads are not shown here.</summary>
	public static class Advertisement { public static bool isShowing => false; }
}

namespace TMPro
{
	using UnityEngine;
	/// <summary>Stand-in for TextMesh Pro's 3D text: text, colour and alpha.</summary>
	public class TextMeshPro : MonoBehaviour
	{
		[SerializeField] string m_Text = "";
		public string text { get => m_Text; set => m_Text = value ?? ""; }
		public Color color = Color.white;
		public float alpha { get => color.a; set => color.a = value; }
		public float fontSize = 36;
	}
}
