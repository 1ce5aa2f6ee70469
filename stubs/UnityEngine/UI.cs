// Stand-in for the Unity engine: UI text and buttons.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		internal override Component Copy()
		{
			Button copy = (Button)base.Copy();
			copy.onClick = new ButtonClickedEvent();
			return copy;
		}

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call) => listeners.Add(call);

			public void Invoke()
			{
				foreach (Action call in listeners.ToArray())
					call();
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Nothing of it is called; it holds the namespace that the game's files import.</summary>
	public static class SceneManager
	{
	}
}
