/*
 * A collision actor that hands player contact to an item pickup trigger and carries a layer index
 * and a grid cell for placement. Both constructors funnel into Initialize, which also attaches a
 * frame animation when asked. The description, thumbnail, contact and frame-name hooks return null
 * or do nothing here and are meant to be overridden.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

public class DescribableCollisionActor : SimpleCollisionActor, IDescriptible, IDescriptibleBase
{
  private int layerIndex;
  private Microsoft.Xna.Framework.Point gridPosition;

  public DescribableCollisionActor(ContentManager content, string texturePath, string collisionPath, ClusterSet clusterSet, Collider collider, int layerIndex, int frameTime, bool animated)
    : base(content, texturePath, collisionPath, clusterSet, collider)
  {
    // The collider is cast to TreasureHero, so it has to be one.
    this.Initialize(content, layerIndex, frameTime, animated, (TreasureHero) collider);
  }

  public DescribableCollisionActor(ContentManager content, Texture2D texture, Texture2D collisionTexture, Color[] collisionData, ClusterSet clusterSet, Collider collider, int layerIndex, int frameTime, bool animated)
    : base(content, texture, collisionTexture, collisionData, clusterSet, collider)
  {
    this.Initialize(content, layerIndex, frameTime, animated, (TreasureHero) collider);
  }

  /// <summary>
  /// Called from the constructors, so overrides of GetFrameNames run before any subclass
  /// constructor body and can use only state that is already set.
  /// </summary>
  private void Initialize(ContentManager content, int layerIndex, int frameTime, bool animated, TreasureHero hero)
  {
    this.CurrentContactTrigger = new ItemPickupTrigger(this, hero);
    this.layerIndex = layerIndex;
    if (!animated)
      return;
    // The frame count is the number of names, so an animated actor depends on an override of
    // GetFrameNames returning an array, since the base version returns null.
    LinearTextureUpdater textureUpdater = new LinearTextureUpdater(content, this.GetFrameNames(layerIndex), frameTime, (uint) this.GetFrameNames(layerIndex).Length);
    this.TextureUpdater = textureUpdater;
  }

  public virtual IObjectDescription GetGenericDescription()
  {
    return null;
  }

  public virtual Texture2D GetThumbnail()
  {
    return null;
  }

  public virtual Texture2D GetThumbnailBackground()
  {
    return null;
  }

  public virtual void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
  {
  }

  public int GetLayer()
  {
    // Returns the inherited Layer, which is separate from the layerIndex field kept by this class.
    return this.Layer;
  }

  public virtual void OnPlayerContact(TreasureHero hero)
  {
  }

  public virtual string[] GetFrameNames(int layerIndex)
  {
    return null;
  }

  public Microsoft.Xna.Framework.Point GetGridPosition()
  {
    return this.gridPosition;
  }

  public void SetGridPosition(Microsoft.Xna.Framework.Point position)
  {
    this.gridPosition = position;
  }

  public int GetGridX()
  {
    return this.gridPosition.X;
  }

  public void SetGridX(int x)
  {
    this.gridPosition.X = x;
  }

  public int GetGridY()
  {
    return this.gridPosition.Y;
  }

  public void SetGridY(int y)
  {
    this.gridPosition.Y = y;
  }

  public int GetLayerIndex()
  {
    return this.layerIndex;
  }

  public void SetLayerIndex(int index)
  {
    this.layerIndex = index;
  }
}
