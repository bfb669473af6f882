// Stand-in for the Unity engine: the UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, InputField, Dropdown)
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		// The control's own Image, as a control made in the editor holds one.
		Image m_Image;
		public Image image
		{
			get
			{
				if (m_Image == null) m_Image = GetComponent<Image>();
				if (m_Image == null) m_Image = gameObject.AddComponent<Image>();
				return m_Image;
			}
		}
	}

	// Nothing taps by itself: onClick.Invoke() is a tap.
	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;

		ToggleGroup m_Group;
		public ToggleGroup group
		{
			get => m_Group;
			set
			{
				if (m_Group != null) m_Group.Toggles.Remove(this);
				m_Group = value;
				if (value == null) return;
				value.Toggles.Add(this);
				if (m_IsOn) value.NotifyToggleOn(this);
			}
		}

		// A new value turns the group's other toggles off first, then raises onValueChanged.
		public bool isOn
		{
			get => m_IsOn;
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				if (value && m_Group != null) m_Group.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		List<Toggle> m_Toggles;
		internal List<Toggle> Toggles => m_Toggles ??= new List<Toggle>();

		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in Toggles.ToArray())
				if (t != toggle) t.isOn = false;
		}
	}

	public class Slider : Selectable
	{
		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] float m_Value;

		public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
		public float value { get => m_Value; set => Set(value); }

		// Clamped to minValue..maxValue
		void Set(float v)
		{
			m_Value = v < m_MinValue ? m_MinValue : v > m_MaxValue ? m_MaxValue : v;
		}
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = "";
		public string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			public string text;
		}

		[Serializable] public class DropdownEvent : UnityEvent<int> { }
		public DropdownEvent onValueChanged = new DropdownEvent();

		// A blank dropdown holds four blank options, as many as the game's sort menus name.
		public List<OptionData> options = new List<OptionData> { new OptionData(), new OptionData(), new OptionData(), new OptionData() };

		// The label showing the chosen option: a child of the dropdown, made when first asked for.
		Text m_CaptionText;
		public Text captionText
		{
			get
			{
				if (m_CaptionText == null)
				{
					var label = new GameObject("Label");
					label.transform.SetParent(transform, false);
					m_CaptionText = label.AddComponent<Text>();
				}
				return m_CaptionText;
			}
		}
	}
}
