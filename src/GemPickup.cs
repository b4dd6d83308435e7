/*
 * Hero-side projectile that, when released, blocks the grid cell under the released object, plays
 * a sound and may clear HomeLevel's pending completion action, then finishes the normal release.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Base;
using PlatformanceBase;
using TreasureHunt;

public sealed class GemPickup : Bullet2
{
    public GemPickup(ContentManager contentManager, BulletManager manager) : base(contentManager, BlockSubtype.Gem, manager, BulletKind.Hero)
    {
    }

    public GemPickup(ContentManager contentManager, Texture2D texture, Texture2D collisionTexture, Color[] colors, BulletManager manager) : base(contentManager, BlockSubtype.Gem, texture, collisionTexture, colors, manager, BulletKind.Hero)
    {
    }

    public override void Release(PlatformBase.Collidable collidable)
    {
        // Expects collidable to be a PlatformBase.Movable; the cast throws otherwise.
        Microsoft.Xna.Framework.Point position = ((PlatformBase.Movable)collidable).WorldPosition;
        // Half of roomWidth is added on both axes before conversion, so the cell is chosen from
        // that shifted point rather than from the object's top-left corner.
        Microsoft.Xna.Framework.Point cell = CaveBankManager.WorldToCell(new Microsoft.Xna.Framework.Point(position.X + CaveBankManager.roomWidth / 2, position.Y + CaveBankManager.roomWidth / 2));
        if (CaveBankManager.IsCellInRange(cell))
        {
            ((GridBulletManager)this.GetManager()).BlockCell(collidable);
            GameAudio.Instance.PlaySoundEffect(72);
            int cellType = CaveBankManager.GetCellGrid()[cell.X][cell.Y].GetRoboDigPart();
            // Any cell part other than 10 resets the completion state to PendingAction.None.
            if (cellType != 10)
            {
                HomeLevel.CompletionState = PendingAction.None;
            }
        }
        base.Release(collidable);
    }
}
