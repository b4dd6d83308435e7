/*
 * Builds a highscore table inside a scrolling panel when the panel is constructed. The constructor
 * stores one font for title, header and rows, then calls BuildList, which picks a difficulty label
 * and downloads scores from the core service for the Online or Steam mode. It lays out a title, a
 * header row and one row per entry; any other mode or an empty result shows a single message
 * instead. Header and rows share the column x positions 140, 185, 495, 700 and 820, so moving a
 * column means changing both.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Controls;

public sealed class HighscoreListPanel : ScrollingPanelControl
    {


        #region Fields

        /// <summary>
        /// Holds the row panel currently added as a child so that a later BuildList removes it
        /// before adding the new one.
        /// </summary>
        private Control listControl;

        private SpriteFont titleFont;

        private SpriteFont headerFont;

        private SpriteFont rowFont;

        /// <summary>
        /// Scale applied to every TextControl created here.
        /// </summary>
        private float fontScale;

        private GameDifficulty difficulty;

        private string difficultyName;

        private PlayerIndex playerIndex;

        private GameMode mode;


        #endregion Fields

        #region Constructors

        public HighscoreListPanel(GraphicsDevice graphicsDevice, ContentManager content, SpriteFont font, PlayerIndex controllingPlayer,
                GameDifficulty gameDifficulty, GameMode gameMode, float scale) : base(graphicsDevice)
        {
            this.titleFont = font;
            this.headerFont = font;
            this.rowFont = font;
            this.fontScale = scale;
            this.playerIndex = controllingPlayer;
            this.difficulty = gameDifficulty;
            this.mode = gameMode;
            this.BuildList();
        }

        #endregion Constructors

        #region Methods

        private void BuildList()
        {
            Highscores2.Highscore[] highscores = null;
            string title = string.Empty;

            // difficultyName stays null for any other difficulty; string concatenation then treats
            // it as empty in the title.
            if (difficulty == GameDifficulty.Normal)
            {
                difficultyName = "普通难度";
            }
            if (difficulty == GameDifficulty.Hardcore)
            {
                difficultyName = "专家难度";
            }
            if (difficulty == GameDifficulty.Ironman)
            {
                difficultyName = "铁人难度";
            }

            // For a mode that is neither Online nor Steam, highscores stays null and the fallback
            // message is shown.
            if (GameMode.Online == this.mode)
            {
                highscores = GameServices.GetCoreService().DownloadHighscores(GameMode.Online, this.difficulty);
                // Both titles embed the same online per-gametype maximum from Highscores2.Storage.
                title = "排名前" + Highscores2.Storage.MaxHighscoresPerGametypeOnline + " " + difficultyName + " 成绩 " + GameTuning.ProjectName + " 服务器";
            }
            else
            {
                if (GameMode.Steam == this.mode)
                {
                    highscores = GameServices.GetCoreService().DownloadHighscores(GameMode.Steam, this.difficulty);
                    title = "排名前" + Highscores2.Storage.MaxHighscoresPerGametypeOnline + " " + difficultyName + " 所有服务器的分数";
                }
            }
            // A null array and an empty array both lead to the same message branch.
            if ((highscores != null) && (highscores.Length != 0))
            {
                base.AddChild(new TextControl(title, this.headerFont, Color.White, new Vector2(185f, 95f), this.fontScale));
                base.AddChild(this.CreateHeader());
                // 0x23 is 35 pixels per row: rank 1 sits at y 210, rank 4 at 210 + 35 × 3 = 315,
                // below the header at y 150.
                int rowSpacing = 0x23;
                PanelControl panel = new PanelControl();
                for (int i = 0; i < highscores.Length; i++)
                {
                    Highscores2.Highscore entry = highscores[i];
                    int duration = entry.Duration;
                    // Duration is split as seconds with 0xe10 = 3600 and 0x3c = 60: 3725 gives 1
                    // hour, (3725 − 3600) / 60 = 2 minutes and 5 seconds, shown as 01:02:05
                    // because the "0#" format pads to two digits without capping larger values.
                    int hours = duration / 0xe10;
                    int minutes = (duration - (hours * 0xe10)) / 0x3c;
                    int seconds = ((duration - (hours * 0xe10)) - (minutes * 0x3c));
                    // Each cell already carries its row's y offset, so the row panel itself is
                    // given no position.
                    PanelControl row = new PanelControl();
                    TextControl rankText = new TextControl {
                        Text = (i + 1).ToString(),
                        Font = this.rowFont,
                        Color = Color.White,
                        Position = new Vector2(140f, 210 + (rowSpacing * i))
                    };
                    rankText.FontScale = this.fontScale;
                    row.AddChild(rankText);
                    TextControl nameText = new TextControl {
                        Text = entry.Gamertag,
                       Font = this.rowFont,
                        Color = Color.YellowGreen,
                        Position = new Vector2(185f, 210 + (rowSpacing * i))
                    };
                    nameText.FontScale = this.fontScale;
                    row.AddChild(nameText);
                    TextControl scoreText = new TextControl {
                        Text = entry.Score.ToString(),
                       Font = this.rowFont,
                        Color = Color.White,
                        Position = new Vector2(495f, 210 + (rowSpacing * i))
                    };
                    scoreText.FontScale = this.fontScale;
                    row.AddChild(scoreText);
                    TextControl timeText = new TextControl {
                        Text = hours.ToString("0#") + ":" + minutes.ToString("0#") + ":" + seconds.ToString("0#"),
                        Font = this.rowFont,
                        Color = Color.YellowGreen,
                        Position = new Vector2(700f, 210 + (rowSpacing * i))
                    };
                    timeText.FontScale = this.fontScale;
                    row.AddChild(timeText);
                    TextControl noteText = new TextControl {
                        Text = entry.Note,
                        Font = this.rowFont,
                        Color = Color.White,
                       Position = new Vector2(820f, 210 + (rowSpacing * i))
                    };
                    noteText.FontScale = this.fontScale;
                    row.AddChild(noteText);
                    panel.AddChild(row);
                }
                // Non-null only when BuildList has already added a list; the constructor's first
                // call finds it null.
                if (this.listControl != null)
                {
                    base.RemoveChild(this.listControl);
                }
                this.listControl = panel;
                base.AddChild(this.listControl);
            }
            else
            {
                // The message takes the title's position, and no header is added in this branch.
                base.AddChild(new TextControl("没有可用的分数。", this.headerFont, Color.White, new Vector2(185f, 95f), this.fontScale));
            }
        }

        /// <summary>
        /// The first header cell is a blank above the rank column; the others label the name,
        /// score, time and note columns at y 150, matching the row x positions.
        /// </summary>
        protected Control CreateHeader()
        {
            PanelControl control = new PanelControl();
            control.AddChild(new TextControl(" ", this.headerFont, Color.White, new Vector2(140f, 150f), this.fontScale));
            control.AddChild(new TextControl("玩家", this.headerFont, Color.YellowGreen, new Vector2(185f, 150f), this.fontScale));
            control.AddChild(new TextControl("Nb 克隆", this.headerFont, Color.White, new Vector2(495f, 150f), this.fontScale));
            control.AddChild(new TextControl("游戏时间", this.headerFont, Color.YellowGreen, new Vector2(700f, 150f), this.fontScale));
            control.AddChild(new TextControl("世界的名称", this.headerFont, Color.White, new Vector2(820f, 150f), this.fontScale));
            return control;
        }

        #endregion Methods
    }
