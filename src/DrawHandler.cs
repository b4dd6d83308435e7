/*
 * Delegate type for callbacks that draw with an XNA SpriteBatch and a DisplayWindow.
 */
using Microsoft.Xna.Framework.Graphics;
using Base;

public delegate void DrawHandler(SpriteBatch spriteBatch, DisplayWindow displayWindow);
