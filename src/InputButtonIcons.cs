/*
 * Maps a TextureKey to the content path of the icon to draw for it, choosing keyboard or gamepad
 * art from the global InputState.ms_usingKeyboard flag. On keyboard, the key's current binding in
 * KeyBindings.Keys is turned into a path, so rebinding changes the icon. On a pad, the enum value
 * indexes the fixed 25-entry padButtonTextures table directly.
 */
using Base;

public sealed class InputButtonIcons
{
    public InputButtonIcons()
    {
    }

    public static string[] keyboardButtonTextures = 
    {
        "textures/frontend/InputButtons/key_arrows",
        "textures/frontend/InputButtons/key_arrows",
        "textures/frontend/InputButtons/key_arrows",
        "textures/frontend/InputButtons/key_arrows",
        "textures/frontend/InputButtons/key_Space",
        "textures/frontend/InputButtons/Key_Alt",
        "textures/frontend/InputButtons/key_R",
        "textures/frontend/InputButtons/key_F1",
        "textures/frontend/InputButtons/key_F2",
        "textures/frontend/InputButtons/key_F3",
        "textures/frontend/InputButtons/key_F4",
        "textures/frontend/InputButtons/key_Enter",
        "textures/frontend/InputButtons/key_Tab",
        "textures/frontend/InputButtons/key_M",
        "textures/frontend/InputButtons/key_I",
        "textures/frontend/InputButtons/key_D",
        "textures/frontend/InputButtons/key_Esc",
        "textures/frontend/InputButtons/key_Esc",
        "textures/frontend/InputButtons/key_D",
        "textures/frontend/InputButtons/key_Enter",
        "textures/frontend/InputButtons/key_C",
        "textures/frontend/InputButtons/key_R",
        "textures/frontend/InputButtons/key_S",
        "textures/frontend/InputButtons/key_H",
        "textures/frontend/InputButtons/key_P"
    };

    /// <summary>
    /// Indexed by (int)TextureKey, so the entry order must match the enum; several keys share art,
    /// for example the first four all use leftstick and three use Empty.
    /// </summary>
    private static string[] padButtonTextures = 
    {
        "textures/frontend/InputButtons/leftstick",
        "textures/frontend/InputButtons/leftstick",
        "textures/frontend/InputButtons/leftstick",
        "textures/frontend/InputButtons/leftstick",
        "textures/frontend/InputButtons/button_A",
        "textures/frontend/InputButtons/button_X",
        "textures/frontend/InputButtons/button_RB",
        "textures/frontend/InputButtons/button_Y",
        "textures/frontend/InputButtons/button_Y",
        "textures/frontend/InputButtons/button_RT",
        "textures/frontend/InputButtons/rightStickClick",
        "textures/frontend/InputButtons/DPad",
        "textures/frontend/InputButtons/Empty",
        "textures/frontend/InputButtons/Empty",
        "textures/frontend/InputButtons/Empty",
        "textures/frontend/InputButtons/button_LB",
        "textures/frontend/InputButtons/button_Start",
        "textures/frontend/InputButtons/button_B",
        "textures/frontend/InputButtons/button_Y",
        "textures/frontend/InputButtons/button_A",
        "textures/frontend/InputButtons/button_Y",
        "textures/frontend/InputButtons/button_X",
        "textures/frontend/InputButtons/button_RB",
        "textures/frontend/InputButtons/button_Y",
        "textures/frontend/InputButtons/button_A"
    };

    public string GetButtonTexturePath(TextureKey a_key)
    {
        // The flag is read on every call, so a path fetched earlier does not follow a later device
        // switch; callers that keep loaded textures, as AchievementsScreen.LoadIconTextures does,
        // keep the old art until they reload.
        if (InputState.ms_usingKeyboard)
            return KeyBindings.GetKeyTexturePath(KeyBindings.Keys[(int)a_key]);
        return padButtonTextures[(int)a_key];
    }
}
