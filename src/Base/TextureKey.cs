/*
 * Named keys with explicit consecutive values 0 to 24: movement and action inputs, selection
 * buttons, gamepad face buttons and a few textures.
 */
namespace Base
{
    public enum TextureKey
    {
        UP = 0,
        DOWN = 1,
        LEFT = 2,
        RIGHT = 3,
        JUMP = 4,
        ACTION = 5,
        MAP_BUTTON = 6,
        INVENTORY_BUTTON = 7,
        DROP_SELECTED_SLOT = 8,
        FIRE = 9,
        MANUAL_RELOAD = 10,
        SELECT_BUTTON1 = 11,
        SELECT_BUTTON2 = 12,
        SELECT_BUTTON3 = 13,
        SELECT_BUTTON4 = 14,
        DEBUG_MODIFIER = 15,
        GAME_OPTIONS = 16,
        ButtonB = 17,
        ButtonY = 18,
        ButtonA = 19,
        InputButton_A = 20,
        ButtonX = 21,
        InputButton_X = 22,
        Texture_ButtonGrey = 23,
        FN0_textures_backdrops_meters_Art = 24
    }
}
