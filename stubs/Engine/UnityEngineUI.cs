// Stand-in for Unity's UI (UnityEngine.UI): the widgets' values, which the host example sets as a
// player's taps and typing would.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		/// <summary>What the scene wires to a tap.</summary>
		public Action onClick;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class Dropdown : Behaviour
	{
		public List<OptionData> options = new List<OptionData>();
		public Text captionText;
		public int value;

		public class OptionData
		{
			public string text;
		}

		/// <summary>A player's pick: the caption shows the picked option.</summary>
		public void Pick(int index)
		{
			value = index;
			captionText.text = options[index].text;
		}
	}
}
