// Stand-in for the UI kit's controls that the scripts use: panels, buttons, toggles, sliders,
// progress bars and texts. A control calls its receiver's method by name, as the kit does.
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, TAP }

	public INPUT_EVENT evt;
}

public delegate void InputDelegate(ref POINTER_INFO ptr);

public class UIPanelManager : MonoBehaviour
{
	/// <summary>The panels in order; BringIn(i) shows panel i.</summary>
	public List<GameObject> Panels = new List<GameObject>();
	public int Shown = -1;

	public void BringIn(int index)
	{
		Dismiss();
		Panels[index].active = true;
		Shown = index;
	}

	public void Dismiss()
	{
		if (Shown >= 0) Panels[Shown].active = false;
		Shown = -1;
	}
}

public class SpriteText : MonoBehaviour
{
	public string Text = "";
}

public class UIProgressBar : MonoBehaviour
{
	public float Value;
}

/// <summary>A control that calls Method on Receiver's object when it is used.</summary>
public class UIControl : MonoBehaviour
{
	public MonoBehaviour Receiver;
	public string Method;

	protected void Invoke()
	{
		if (Receiver != null && !string.IsNullOrEmpty(Method)) Receiver.SendMessage(Method);
	}
}

public class UISlider : UIControl
{
	public float Value;

	public void Slide(float value)
	{
		Value = Mathf.Clamp01(value);
		Invoke();
	}
}

public class UIButton : UIControl
{
	public bool controlIsEnabled = true;
	InputDelegate inputDelegate;

	public void SetInputDelegate(InputDelegate del) { inputDelegate = del; }

	/// <summary>The pointer goes down on the control: its delegate gets a PRESS.</summary>
	public void Press()
	{
		if (!controlIsEnabled || inputDelegate == null) return;
		POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS };
		inputDelegate(ref ptr);
	}

	/// <summary>The pointer comes up on the control: its method is called.</summary>
	public virtual void Release()
	{
		if (controlIsEnabled) Invoke();
	}
}

public class UIActionBtn : UIButton
{
}

public class UIStateToggleBtn : UIButton
{
	public string[] States = { "On", "Off" };
	int state;

	public string StateName { get { return States[state]; } }

	public void SetToggleState(string name)
	{
		int i = System.Array.IndexOf(States, name);
		if (i >= 0) state = i;
	}

	public override void Release()
	{
		if (!controlIsEnabled) return;
		state = (state + 1) % States.Length;
		Invoke();
	}
}
