/*
 * Message screen with only an accept button: the constructor forwards both strings to the base,
 * subscribes an accept handler that does nothing, and turns off the cancel button.
 */
using System;
using Base;
using BaseDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;


public sealed class InfoMessageScreen : MessageMenuScreen
{
    public InfoMessageScreen(string message, string p)
        : base(message,p)
    {
        Accepted += new EventHandler<PlayerIndexEventArgs>(OnAccepted);
        NoCancelButton = true;
    }

    public static void OnAccepted(object sender, PlayerIndexEventArgs e)
    {
    }
}
