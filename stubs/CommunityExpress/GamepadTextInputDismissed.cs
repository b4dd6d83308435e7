// Stands in for the CommunityExpress Steamworks wrapper (Steam): the Big Picture gamepad text input callback.
namespace CommunityExpressNS.BigPicture
{
    public delegate void GamepadTextInputDismissed(bool a_submitted, string a_text);
}
