// Stand-in of the Unity engine's API: the UI components and the button's event.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	// Each change of the text, and its first setting after its object was hidden, is printed.
	public class Text : Behaviour
	{
		string shown = "";
		internal string printed = "";

		public string text {
			get { return shown; }
			set { printed = Engine.Show (this, printed, shown = value); }
		}
	}

	// Takes the keys typed while it is the last selected field and its object is active.
	public class InputField : Behaviour
	{
		public string text = "";

		public void Select ()
		{
			Input.selected = this;
		}
	}

	// Return while its object is active clicks it, as the engine submits the selected button.
	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();

		void Update ()
		{
			if (Input.GetKeyDown (KeyCode.Return))
				onClick.Invoke ();
		}
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<Action> listeners = new List<Action> ();

		public void AddListener (Action call)
		{
			listeners.Add (call);
		}

		public void Invoke ()
		{
			foreach (var call in listeners)
				call ();
		}
	}
}
