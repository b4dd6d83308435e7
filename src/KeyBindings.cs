/*
 * Keeps the keyboard bindings as an array indexed by shortcut, filled from the default options of
 * a new TreasureHuntData. It finds newly pressed keys within a fixed set of bindable keys, detects
 * when a key is already bound to another shortcut, and maps keys to button texture paths.
 */
using Microsoft.Xna.Framework.Input;
using TreasureHunt;

public static class KeyBindings
{
    /// <summary>
    /// CheckKeyType reads indices 0 to 15 of Keys, so Keys must hold at least 16 entries.
    /// </summary>
    public const int ShortcutCount = 16;

    private const string TexturePath = "textures/frontend/InputButtons/";

    /// <summary>
    /// This array is public and mutable. Initialize refills it only when it is null, while
    /// buttonSetup always resets it to the defaults.
    /// </summary>
    public static Keys[] Keys = GetDefaultKeys();

    /// <summary>
    /// CheckPressedKey returns indices into this array, not into Keys.
    /// </summary>
    private static readonly Keys[] ms_bindableKeys = BuildBindableKeys();

    private static Keys[] GetDefaultKeys()
    {
        TreasureHuntData data = new TreasureHuntData();
        data.InitOptionsParams();
        return data.Options.KeyboardConfiguration;
    }

    /// <summary>
    /// The loops rely on A–Z, D0–D9 and F1–F12 being contiguous in XNA's Keys enum. The order is 26
    /// letters, 10 digits, 12 function keys, then 13 others, giving 61 entries; Escape is not among
    /// them.
    /// </summary>
    private static Keys[] BuildBindableKeys()
    {
        System.Collections.Generic.List<Keys> keys = new System.Collections.Generic.List<Keys>();
        for (Keys key = Microsoft.Xna.Framework.Input.Keys.A; key <= Microsoft.Xna.Framework.Input.Keys.Z; key++)
        {
            keys.Add(key);
        }
        for (Keys key = Microsoft.Xna.Framework.Input.Keys.D0; key <= Microsoft.Xna.Framework.Input.Keys.D9; key++)
        {
            keys.Add(key);
        }
        for (Keys key = Microsoft.Xna.Framework.Input.Keys.F1; key <= Microsoft.Xna.Framework.Input.Keys.F12; key++)
        {
            keys.Add(key);
        }
        keys.Add(Microsoft.Xna.Framework.Input.Keys.Space);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.Enter);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.Tab);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.LeftAlt);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.RightAlt);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.LeftControl);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.RightControl);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.LeftShift);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.RightShift);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.Up);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.Down);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.Left);
        keys.Add(Microsoft.Xna.Framework.Input.Keys.Right);
        return keys.ToArray();
    }

    public static void Initialize()
    {
        if (Keys == null)
        {
            Keys = GetDefaultKeys();
        }
    }

    public static void buttonSetup()
    {
        Keys = GetDefaultKeys();
    }

    /// <summary>
    /// Returns the first key, in bindable order, that is down now and was up in the previous state.
    /// If no key qualifies, it returns None and leaves a_index unchanged. For example, if A and
    /// Space are both newly pressed, A wins and a_index becomes 0.
    /// </summary>
    public static Keys CheckPressedKey(KeyboardState a_newState, KeyboardState a_previousState, ref int a_index)
    {
        for (int i = 0; i < ms_bindableKeys.Length; i++)
        {
            Keys key = ms_bindableKeys[i];
            if (a_newState.IsKeyDown(key) && a_previousState.IsKeyUp(key))
            {
                a_index = i;
                return key;
            }
        }
        return Microsoft.Xna.Framework.Input.Keys.None;
    }

    /// <summary>
    /// Skips the shortcut's own slot, so keeping its current key is not a conflict. For example,
    /// with Keys[3] equal to Space, CheckKeyType(Space, 3) is false and CheckKeyType(Space, 5) is
    /// true.
    /// </summary>
    public static bool CheckKeyType(Keys a_key, int a_shortcut)
    {
        for (int i = 0; i < ShortcutCount; i++)
        {
            if (i != a_shortcut && Keys[i] == a_key)
            {
                return true;
            }
        }
        return false;
    }

    public static string GetKeyTexturePath(Keys a_key)
    {
        switch (a_key)
        {
            case Microsoft.Xna.Framework.Input.Keys.Up:
            case Microsoft.Xna.Framework.Input.Keys.Down:
            case Microsoft.Xna.Framework.Input.Keys.Left:
            case Microsoft.Xna.Framework.Input.Keys.Right:
                return TexturePath + "key_arrows";
            case Microsoft.Xna.Framework.Input.Keys.Space:
                return TexturePath + "key_Space";
            case Microsoft.Xna.Framework.Input.Keys.Enter:
                return TexturePath + "key_Enter";
            case Microsoft.Xna.Framework.Input.Keys.Tab:
                return TexturePath + "key_Tab";
            case Microsoft.Xna.Framework.Input.Keys.Escape:
                return TexturePath + "key_Esc";
            case Microsoft.Xna.Framework.Input.Keys.LeftAlt:
            case Microsoft.Xna.Framework.Input.Keys.RightAlt:
                return TexturePath + "Key_Alt";
            case Microsoft.Xna.Framework.Input.Keys.LeftControl:
            case Microsoft.Xna.Framework.Input.Keys.RightControl:
                return TexturePath + "key_Ctrl";
            case Microsoft.Xna.Framework.Input.Keys.LeftShift:
            case Microsoft.Xna.Framework.Input.Keys.RightShift:
                return TexturePath + "key_Shift";
        }
        // Letters and function keys use the enum name, so Q gives "key_Q" and F5 gives "key_F5".
        // Digits use their offset from D0, so D7 gives "key_7". Any other key falls back to
        // "Empty".
        if (a_key >= Microsoft.Xna.Framework.Input.Keys.A && a_key <= Microsoft.Xna.Framework.Input.Keys.Z)
        {
            return TexturePath + "key_" + a_key;
        }
        if (a_key >= Microsoft.Xna.Framework.Input.Keys.D0 && a_key <= Microsoft.Xna.Framework.Input.Keys.D9)
        {
            return TexturePath + "key_" + (a_key - Microsoft.Xna.Framework.Input.Keys.D0);
        }
        if (a_key >= Microsoft.Xna.Framework.Input.Keys.F1 && a_key <= Microsoft.Xna.Framework.Input.Keys.F12)
        {
            return TexturePath + "key_" + a_key;
        }
        return TexturePath + "Empty";
    }
}
