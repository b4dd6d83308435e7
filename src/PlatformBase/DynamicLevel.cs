/*
 * Runs a level whose content lives in LayerObjectsList, which banks fill and empty through a
 * LevelBankManager. Each Update runs the base level first, then lets the bank manager drop banks,
 * then updates a snapshot of the objects, and last refreshes the cluster set. Draw regroups the
 * visible objects into layers keyed by Layer and draws the layers in ascending order. The hero is
 * added to that pass when it is not in the list.
 */
using System.Collections.Generic;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public abstract class DynamicLevel : LevelBase
    {
        public LevelBankManager CurrentBankManager;

        /// <summary>
        /// Snapshot of LayerObjectsList taken each Update, so a drawable that adds or removes
        /// objects while updating does not break the enumeration.
        /// </summary>
        private List<Drawable> m_updateBuffer = new List<Drawable>();

        /// <summary>
        /// Reused lists keyed by layer number; SortedDictionary enumerates keys in ascending order,
        /// so lower layers are drawn first.
        /// </summary>
        private SortedDictionary<int, List<Drawable>> m_drawLayers = new SortedDictionary<int, List<Drawable>>();

        /// <summary>
        /// a_pooledClusters picks a ClusterSetPooledStruct instead of a plain ClusterSet, and both
        /// are sized by the cluster width and height.
        /// </summary>
        protected DynamicLevel(ContentManager a_contentManager, string a_name, string a_collisionTexturePath, HeroBase a_hero, int a_clusterWidth, int a_clusterHeight, int a_columnCount, int a_rowCount, bool a_pooledClusters, LevelBankManager a_bankManager)
            : base(a_contentManager, a_collisionTexturePath, a_hero, a_pooledClusters ? new ClusterSetPooledStruct(a_clusterWidth, a_clusterHeight) : new ClusterSet(a_clusterWidth, a_clusterHeight))
        {
            CurrentBankManager = a_bankManager;
        }

        public abstract bool HandleBackgroundCollision(Collider a_collider, ref CollisionStruct a_collisionStruct);

        public override bool Update(GameTime a_gameTime)
        {
            base.Update(a_gameTime);
            // Runs before the objects update, so banks that ask to unload can take their objects
            // out of the list before those objects are updated this frame.
            CurrentBankManager.Update(a_gameTime);
            m_updateBuffer.Clear();
            m_updateBuffer.AddRange(LayerObjectsList);
            foreach (Drawable drawable in m_updateBuffer)
            {
                drawable.Update(a_gameTime);
            }
            // Refreshed once every object in the snapshot has moved this frame.
            GlobalClusterSet.Refresh();
            return true;
        }

        public override void Draw(SpriteBatch a_spriteBatch, DisplayWindow a_displayWindow)
        {
            // Lists are emptied but kept, so they are not reallocated each frame; a layer that
            // ends up with no objects stays as an empty entry.
            foreach (List<Drawable> layer in m_drawLayers.Values)
            {
                layer.Clear();
            }
            foreach (Drawable drawable in LayerObjectsList)
            {
                AddToDrawLayer(drawable);
            }
            // Draws the hero even when it is not in the layer list, and the Contains check keeps
            // it from being drawn twice.
            if (CurrentHero != null && !LayerObjectsList.Contains(CurrentHero))
            {
                AddToDrawLayer(CurrentHero);
            }
            foreach (List<Drawable> layer in m_drawLayers.Values)
            {
                foreach (Drawable drawable in layer)
                {
                    drawable.Draw(a_spriteBatch, a_displayWindow);
                }
            }
        }

        private void AddToDrawLayer(Drawable a_drawable)
        {
            // Invisible drawables get no layer entry, so the draw pass skips them.
            if (a_drawable.Visible)
            {
                List<Drawable> layer;
                if (!m_drawLayers.TryGetValue(a_drawable.Layer, out layer))
                {
                    layer = new List<Drawable>();
                    m_drawLayers.Add(a_drawable.Layer, layer);
                }
                layer.Add(a_drawable);
            }
        }
    }
}
