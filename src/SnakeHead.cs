/*
 * Snake monster whose head homes on the hero while SnakeLink bodies trail it. Each Update pushes
 * the head's world position into a 147-entry ring buffer, and link i is placed at the position
 * recorded 7*(i+1) pushes earlier, so links follow the head's path at fixed spacing. Links share
 * the head's health: damage to the head or any link goes through UpdateLinks, which drops links
 * from the tail as health falls and kills the head once none remain.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Base;
using PlatformBase;

public sealed class SnakeHead : BouncingMonsterBase
{
	int m_numLinks;
	int m_historyPosCount;
	bool m_historyMovesFull;
	/// <summary>
	/// Link count captured in SetFrame; used as the divisor that splits max health into per-link
	/// bands.
	/// </summary>
	int m_totalLinksForFirstSnake;
	
	SnakeLink[] m_links = new SnakeLink[ms_snakeLength];
	public static int NoIndex = -1;
	
	static int ms_snakeLength = 20;
	static int ms_snakeLinkSpace = 7;
	/// <summary>
	/// 7 * (20 + 1) = 147 entries, so the farthest lookup, 140 pushes back for link 19, always fits
	/// in the buffer.
	/// </summary>
	static int ms_totalPathLength = ms_snakeLinkSpace * (ms_snakeLength + 1);

	public static string[] headTexturePaths = { "textures/sprites/Monsters/Snake/snakeHead01",  
												"textures/sprites/Monsters/Snake/snakeHead01",  
												"textures/sprites/Monsters/Snake/snakeHead01", 
												"textures/sprites/Monsters/Snake/snakeHead01" };
	public static string[] headColorTexturePaths = { "textures/sprites/Monsters/Snake/snakeHead01_C",
													"textures/sprites/Monsters/Snake/snakeHead02_C",
													"textures/sprites/Monsters/Snake/snakeHead03_C",
													"textures/sprites/Monsters/Snake/snakeHead02_C" };
	public static string headCollisionPath = "textures/sprites/Monsters/Snake/snakeHead_COL";

	Vector2[] m_historyMoves = new Vector2[ms_totalPathLength];

	public SnakeHead(ContentManager contentManager_a, SpawnManager spawnManager_a,
						Vector2 minTilePos_a, Vector2 maxTilePos_a, TreasureHero hero_a) :
									base(contentManager_a, headTexturePaths[0], headCollisionPath, spawnManager_a, 0d, 0f, minTilePos_a, maxTilePos_a)
	{
		initialize(minTilePos_a, maxTilePos_a, contentManager_a, hero_a);
	}

	public SnakeHead(ContentManager contentManager_a, Texture2D texture_a, Texture2D collision_a, Color[] colorArray_a, SpawnManager spawnManager_a,
						Vector2 minTilePos_a, Vector2 maxTilePos_a, TreasureHero hero_a) :
									base(contentManager_a, texture_a, collision_a, colorArray_a, spawnManager_a, 0d, 0f, minTilePos_a, maxTilePos_a)
	{
		initialize(minTilePos_a, maxTilePos_a, contentManager_a, hero_a);
	}

	private void initialize(Vector2 minTilePos_a, Vector2 maxTilePos_a, ContentManager contentManager_a, TreasureHero hero_a)
	{
		PictureTex = contentManager_a.Load<Texture2D>(headTexturePaths[0]);
		CollisionTex = contentManager_a.Load<Texture2D>(headCollisionPath);
		PositionUpdater = new HomingPositionUpdater(minTilePos_a, maxTilePos_a, hero_a);

		if (GetHeadTexturePaths().Length > 1)
		{
			TextureUpdater = new LinearTextureUpdater(contentManager_a, headTexturePaths, 100, (uint)headTexturePaths.Length);

			LinearTextureUpdater backTexUpdater = new LinearTextureUpdater(contentManager_a, headColorTexturePaths, 100, (uint)headColorTexturePaths.Length);

			SetVisual(new TextureUpdaterWrapper(backTexUpdater));
		}

		// Half the sprite size puts both the rotation center and the offset at the sprite's
		// middle; integer division rounds down, so a 15-pixel width gives 7.
		RotationCenter = new Point(SpriteRectangle.Width/2, SpriteRectangle.Height/2);
		Offset = new Point(SpriteRectangle.Width/2, SpriteRectangle.Height/2);
	}

	public override void Lock(int a_poolIndex, int a_objectIndex)
	{
		// Cleared first so the head has no links when setupLinksArray spawns none.
		SetActiveLinkCount(0);
		((HomingPositionUpdater)PositionUpdater).SetRetargetTimer(0f);

		setupLinksArray();

		// Restarting the ring buffer leaves links at zero until fresh history is recorded.
		m_historyPosCount = 0;
		m_historyMovesFull = false;

		base.Lock(a_poolIndex, a_objectIndex);
	}
	
	private void setupLinksArray()
	{
		// Spawns links only when NoIndex is positive, filling m_links from the last slot down;
		// each link is told this head owns it so its damage reaches UpdateLinks.
		if (NoIndex > 0)
		{
			// Setup number of snake links
			SetActiveLinkCount(NoIndex);

			Point worldPos = WorldPosition;
			Vector2 worldVec = new Vector2(worldPos.X,worldPos.Y);
			int zDepth = CaveBankManager.GetDepthAt(worldPos);
			for (int i = GetActiveLinkCount()-1;i >= 0;i--)
			{
				SnakeLink link = (SnakeLink)GetOwner().Spawn(15, GetGridPosition(), GetTargetCell(), zDepth, worldVec);
				link.SetOwner(this);
				m_links[i] = link;
			}
		}
	}
	
	public override bool HasRotationScope()
	{
		return true;
	}
	
	public override bool Update(GameTime gameTime)
	{
		base.Update(gameTime);

		Point worldPos = WorldPosition;
		Vector2 worldVector = new Vector2(worldPos.X, worldPos.Y);
		
		pushHistory(worldVector);

		// Update the links

		for (int i = 0; i < GetActiveLinkCount(); i++)
		{
			// Before the buffer has wrapped, link i needs 7*(i+1) entries; after 10 pushes link 0
			// follows history while link 1, needing 14, stays at zero.
			if (!m_historyMovesFull && m_historyPosCount < ms_snakeLinkSpace*(i+1))
			{
				// These Links will have an odd position until we get enough data to position them
				m_links[i].LocalPosition = Vector2.Zero;
			}
			else
			{
				m_links[i].LocalPosition = getHistoryPos(i);
			}
		}

		return true;
	}

	public override void OnHitBy(TreasureHero hero_a)
	{
		base.OnHitBy(hero_a);
		SetPositionUpdaterEnabled();
	}

	public void SetPositionUpdaterEnabled()
	{
		((HomingPositionUpdater)PositionUpdater).SetAimPending(true);
	}

	private void pushHistory(Vector2 histPos_a)
	{
		m_historyMoves[m_historyPosCount] = histPos_a;

		if (++m_historyPosCount >= ms_totalPathLength)
		{
			m_historyPosCount = 0;
			m_historyMovesFull = true;
		}
	}

	/// <summary>
	/// Returns the entry written 7*(skipCount_a+1) pushes ago. With count 10 and skipCount_a 1 the
	/// range is 14; since 10 &lt; 14 it steps back 4 from the end and reads index 143, which is 10
	/// - 14 wrapped modulo 147.
	/// </summary>
	private Vector2 getHistoryPos(int skipCount_a)
	{
		int totalLinkRange = (ms_snakeLinkSpace * (skipCount_a + 1));
		
		// Because of the wrap around nature of the m_historyMoves array, the steps backward are done differently
		// depending on what part of the array was used, otherwise you'll get 
		// a negative value as an index
		if (m_historyPosCount >= totalLinkRange)
		{
			// Start Count here and work backwards
			return m_historyMoves[m_historyPosCount - totalLinkRange];
		}
		else
		{
			// Subtract the posCount value and start at the end
			int totalHistBack = totalLinkRange - m_historyPosCount;
			return m_historyMoves[ms_totalPathLength - totalHistBack];
		}
	}
	
	public override void Draw(SpriteBatch spriteBatch, DisplayWindow displayWindow_a)
	{
		// Rotation is refreshed from the homing updater's angle just before drawing.
		Rotation = (float)((HomingPositionUpdater)PositionUpdater).GetAngle();
		base.Draw(spriteBatch, displayWindow_a);
	}

	public override void SetIndex(int index_a)
	{
		base.SetIndex(index_a);
		for (int i = 0; i < m_numLinks; i++)
		{
			m_links[i].SetIndex(index_a);
		}
	}

	public override void SetDamageLevel(int levelDepth)
	{
		base.SetDamageLevel(levelDepth);
		for (int i = 0; i < m_numLinks; i++)
		{
			m_links[i].SetDamageLevel(levelDepth);
		}
	}
	
	public override void SetFrame(int levelDepth)
	{
		base.SetFrame(levelDepth);
		
		m_totalLinksForFirstSnake = GetActiveLinkCount();
		// Max health is multiplied by MultiplierC times (links + 1), giving the head and each link
		// an equal band; health is then filled to the new maximum.
		SetMaxHealth(GetMaxHealth() * (GameTuning.MultiplierC * (GetActiveLinkCount() + 1)));
		health = GetMaxHealth();
	}
	
	public override void TakeDamage(float damage)
	{
		((HomingPositionUpdater)PositionUpdater).SpeedX *= GameTuning.MultiplierE;
		((HomingPositionUpdater)PositionUpdater).SpeedY *= GameTuning.MultiplierE;
		if (Math.Abs(((BouncingPositionUpdater)PositionUpdater).SpeedX) > GameTuning.MultiplierF)
			((BouncingPositionUpdater)PositionUpdater).SpeedX = Math.Sign(((BouncingPositionUpdater)PositionUpdater).SpeedX) * GameTuning.MultiplierF;
		if (Math.Abs(((BouncingPositionUpdater)PositionUpdater).SpeedY) > GameTuning.MultiplierF)
			((BouncingPositionUpdater)PositionUpdater).SpeedY = Math.Sign(((BouncingPositionUpdater)PositionUpdater).SpeedY) * GameTuning.MultiplierF;

		UpdateLinks(damage);
	}

	public override int GetDeathIndex()
	{
		return GameTuning.StartSlot;
	}

	public void UpdateLinks(float damage)
	{
		((HomingPositionUpdater)PositionUpdater).SetAimPending(true);
		
		base.TakeDamage(damage);

		// Drops tail links while health is below the band boundary for the current count. With 3
		// starting links, max 40 and health 25: 3*40/4 = 30, so one link goes; then 2*40/4 = 20
		// and 25 is not below it, so the loop stops.
		while (GetHealth() < GetActiveLinkCount() * GetMaxHealth() / (m_totalLinksForFirstSnake + 1))
		{
			// At zero links the counter still drops to -1 without a removal, which leads to Kill
			// below once health falls under zero.
			if (m_numLinks > 0)
			{
				GetOwner().QueueRemoval(m_links[m_numLinks-1]);
			}
			m_numLinks--;
		}
		if (m_numLinks < 0)
		{
			base.Kill(GameTuning.StartSlot);
		}
	}

	public override void OnActivate()
	{
		for (int i=0; i<m_numLinks; i++)
		{
			GetOwner().QueueRemoval(m_links[i]);
		}
	}

	public override void ClearGridCell()
	{
		// Stores the current link count in the cell by adding it to 68 and narrowing to byte.
		SaveStorage.World.cells[GetGridPosition().X][GetGridPosition().Y].SetMonsterCode((byte)(68 + GetActiveLinkCount()));
	}
	
	public static string[] GetHeadTexturePaths()
	{
		return headTexturePaths;
	}

	public static string GetHeadCollisionPath()
	{
		return headCollisionPath;
	}

	public void SetActiveLinkCount(int a_length)
	{
		m_numLinks = a_length;
	}

	public int GetActiveLinkCount()
	{
		return m_numLinks;
	}
}
