/// <summary>
/// The rebindable player actions, in the slot order of the Keybindings asset (slot 0 is Jump,
/// slot 13 is flashlight); the rebind screens and the default keys index the slots by this order.
/// </summary>
public enum KeybindingActions
{
    Jump,
    Crouch,
    Sprint,
    Interact,
    Throw,
    WalkForward,
    WalkBackwards,
    StrafeLeft,
    StrafeRight,
    Rotate,
    Manual,
    Backpack,
    Use,
    flashlight
}
