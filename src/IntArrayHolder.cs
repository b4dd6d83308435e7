/*
 * Holds an int array; the constructor stores the caller's reference, replacing the three-element
 * default.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class IntArrayHolder
{
	public IntArrayHolder(int[] values)
	{
		this.Values = values;
	}

	public int[] Values = new int[3];
}
