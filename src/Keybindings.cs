using UnityEngine;

/// <summary>
/// The key bound to each player action, one slot per action in KeybindingActions order. Loaded from
/// Resources "Keybindings"; the main menu writes the default keys into it and the rebind screens
/// change single slots.
/// </summary>
[CreateAssetMenu]
public class Keybindings : ScriptableObject
{
    [System.Serializable]
    public class KeybindingCheck
    {
        public KeybindingActions keybindingAction;
        public KeyCode keyCode;
    }

    public KeybindingCheck[] keybindingChecks;
}
