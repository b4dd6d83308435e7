/*
 * A control that draws a background texture and an overlay texture at the same point with one
 * uniform scale, shifted 5 pixels up. Each setter stores a value only when it differs from the
 * current one and then calls InvalidateAutoSize, so setting the same value twice causes no
 * re-layout. ComputeSize takes its size from the overlay alone.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Base;
using Controls;
using TreasureHunt;

namespace Treasure_Hunt10
{
    #region ScaledIconControl
    public sealed class ScaledIconControl : Control
    {
        #region Fields

        Texture2D overlayTexture;
        Texture2D backgroundTexture;

        float scale;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts with no textures, a zero position and scale 1; ComputeSize reads the overlay's
        /// Width and Height, so an overlay has to be set before the size is computed.
        /// </summary>
        public ScaledIconControl()
        : this(null, null, Vector2.Zero, 1f)
        {
        }

        /// <summary>
        /// Added to context.DrawOffset for both textures, which moves the icon 5 pixels up from
        /// where the control is placed.
        /// </summary>
        Vector2 drawOffset = new Vector2(0f, -5f);

        /// <summary>
        /// The field scale starts at 0, so SetScale with any non-zero value counts as a change and
        /// invalidates the auto size.
        /// </summary>
        public ScaledIconControl(Texture2D background, Texture2D overlay, Vector2 position, float iconScale)
        {
            SetBackgroundTexture(background);
            SetOverlayTexture(overlay);
            this.Position = position;
            SetScale(iconScale);
        }

        #endregion

        #region methods

        public override void Draw(DrawContext context)
        {
            // The base control draws first, then the background, then the overlay, so the overlay
            // appears on top.
            base.Draw(context);

            context.SpriteBatch.ScaledDraw(
                GetBackgroundTexture(), context.DrawOffset + drawOffset, null,
                Color.White, 0f,
                Vector2.Zero,
                new Vector2(GetScale(), GetScale()),
                SpriteEffects.None, 0f);

            context.SpriteBatch.ScaledDraw(
                GetOverlayTexture(), context.DrawOffset + drawOffset, null,
                Color.White, 0f,
                Vector2.Zero,
                new Vector2(GetScale(), GetScale()),
                SpriteEffects.None, 0f);
        }

        public override Vector2 ComputeSize()
        {  
            // The overlay's size times the scale; a 64×64 overlay at scale 0.5 gives 32×32, and
            // the background's size is not counted.
            return new Vector2((float)GetOverlayTexture().Width, (float)GetOverlayTexture().Height) * this.scale;
        }

        public Texture2D GetBackgroundTexture()
        {
            return this.backgroundTexture;
        }

        public void SetBackgroundTexture(Texture2D texture)
        {
            if (object.ReferenceEquals(this.backgroundTexture, texture) == false)
            {
                this.backgroundTexture = texture;
                this.InvalidateAutoSize();
            }
        }

        public Texture2D GetOverlayTexture()
        {
            return this.overlayTexture;
        }

        public void SetOverlayTexture(Texture2D texture)
        {
            if (object.ReferenceEquals(this.overlayTexture, texture) == false)
            {
                this.overlayTexture = texture;

                this.InvalidateAutoSize();
            }
        }

        public float GetScale()
        {
            return this.scale;
        }

        public void SetScale(float value)
        {
            if ((float)this.scale != value)
            {
                this.scale = value;

                this.InvalidateAutoSize();
            }
        }

        #endregion
    }
    #endregion
}
