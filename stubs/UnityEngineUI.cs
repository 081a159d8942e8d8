// Stand-in for Unity's UI module (UnityEngine.UI): a Button whose onClick runs the listeners that the
// scene wired to it.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			List<Action> listeners = new List<Action>();

			public void AddListener(Action pListener)
			{
				listeners.Add(pListener);
			}

			public void Invoke()
			{
				foreach (Action listener in listeners)
					listener();
			}
		}
	}
}
