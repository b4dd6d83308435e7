/*
 * Holds a tint colour; Update returns false and GetTexture returns null unless a subclass
 * overrides them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Base;

public class TintedObject : IUpdatable {
	private Color tint;

	public TintedObject() {
	}

	public virtual bool Update(GameTime gameTime) {
		return false;
	}

	public virtual Texture2D GetTexture() {
		return null;
	}

	public Color GetTint() {
		return this.tint;
	}

	public void SetTint(Color value) {
		this.tint = value;
	}
}
