/*
 * Keeps one persistent instance that maps KeybindingActions to keys through keyBindings and
 * answers key queries by action, passing the bound key on to Unity's Input.
 */
using UnityEngine;

public class inputManager : MonoBehaviour
{
	public static inputManager instance;

	[SerializeField]
	public Keybindings keyBindings;

	private void Awake()
	{
		// The first instance becomes the shared one; any later copy, such as one in a reloaded
		// scene, destroys its own object.
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != null)
		{
			Object.Destroy(base.gameObject);
		}
		Object.DontDestroyOnLoad(base.gameObject);
	}

	public KeyCode GetKeyForAction(KeybindingActions keybindingAction)
	{
		// A linear search that stops at the first binding for the action, so any later duplicate
		// bindings are ignored; an unbound action yields KeyCode.None.
		foreach (Keybindings.KeybindingCheck keybindingCheck in keyBindings.keybindingChecks)
		{
			if (keybindingCheck.keybindingAction == keybindingAction)
			{
				return keybindingCheck.keyCode;
			}
		}
		return KeyCode.None;
	}

	public bool GetKeyDown(KeybindingActions key)
	{
		foreach (Keybindings.KeybindingCheck keybindingCheck in keyBindings.keybindingChecks)
		{
			if (keybindingCheck.keybindingAction == key)
			{
				return Input.GetKeyDown(keybindingCheck.keyCode);
			}
		}
		return false;
	}

	public bool GetKey(KeybindingActions key)
	{
		foreach (Keybindings.KeybindingCheck keybindingCheck in keyBindings.keybindingChecks)
		{
			if (keybindingCheck.keybindingAction == key)
			{
				return Input.GetKey(keybindingCheck.keyCode);
			}
		}
		return false;
	}

	public bool GetKeyUp(KeybindingActions key)
	{
		foreach (Keybindings.KeybindingCheck keybindingCheck in keyBindings.keybindingChecks)
		{
			if (keybindingCheck.keybindingAction == key)
			{
				return Input.GetKeyUp(keybindingCheck.keyCode);
			}
		}
		return false;
	}
}
