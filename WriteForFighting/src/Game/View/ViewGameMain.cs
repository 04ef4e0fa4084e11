/*
 * Main screen with entities drawn first and a grey side panel covering x 600 to 800. The panel has
 * buttons to load each side's DLL and to start or stop. Loading opens a file dialog, places an
 * EntityPlayer in slot 0 or 1 at that side's start X, and shows the program's name, author and
 * version. Start turns on entity updates and locks loading. Stop clears bullets and effects and
 * rebuilds every loaded player from its file at its start position.
 */
using System;
using System.Windows.Forms;
using WriteForFighting.FightingAPI;
using WriteForFighting.Game.Asset;
using WriteForFighting.Game.Entity;
using WriteForFighting.Game.View.Control;

namespace WriteForFighting.Game.View
{
    internal sealed class ViewGameMain : ViewBase
    {

        private bool isRunningGame;

        /// <summary>
        /// There are two player slots, and each slot index equals the player ID used by LoadPlayer.
        /// </summary>
        private EntityManager entityPlayersManager = new EntityManager(2, false);

        private EntityManager entityBulletsManager = new EntityManager(128, true);

        private EntityManager entityEffectsManager = new EntityManager(128, true);

        private ControlManager controlManager = new ControlManager(20);

        private GraphicButton player1AddButton = new GraphicButton(610, 113, Drawable.IconOpen);

        /// <summary>
        /// The colors used here come from static fields, which are set before these instance
        /// initializers run.
        /// </summary>
        private TextLabel player1NameText = new TextLabel(610, 5, "機体1", colorString, Font.Header5AA, colorStringEdge);

        private TextLabel player1InfoText = new TextLabel(610, 30, "", colorString, Font.NormalInfoAA, 0);

        private GraphicButton player2AddButton = new GraphicButton(610, 233, Drawable.IconOpen);

        private TextLabel player2NameText = new TextLabel(610, 150, "機体2", colorString, Font.Header5AA, colorStringEdge);

        private TextLabel player2InfoText = new TextLabel(610, 175, "", colorString, Font.NormalInfoAA, 0);

        private GraphicButton startButton = new GraphicButton(600, 566, Drawable.IconPlay);

        private GraphicButton stopButton = new GraphicButton(640, 566, Drawable.IconStop);

        private const double PlayerDefaultY = 300d;

        private const double Player1DefaultX = 100d;

        private const double Player2DefaultX = 500d;

        private static int colorString = Libs.DX.GetColor(0, 0, 0);

        private static int colorStringEdge = Libs.DX.GetColor(255, 255, 255);

        private static int colorUIBack = Libs.DX.GetColor(150, 150, 150);

        private static int colorUIPartition = Libs.DX.GetColor(200, 200, 200);

        public ViewGameMain()
        {
            // Stop starts disabled because nothing runs until Start is clicked.
            stopButton.Enabled = false;

            // Adding order fixes slot order, and slot order is the order in which controls update
            // and draw.
            controlManager.AddControl(player1AddButton);
            controlManager.AddControl(player1NameText);
            controlManager.AddControl(player1InfoText);
            controlManager.AddControl(player2AddButton);
            controlManager.AddControl(player2NameText);
            controlManager.AddControl(player2InfoText);
            controlManager.AddControl(startButton);
            controlManager.AddControl(stopButton);

            // Clicks are raised inside controlManager.UpdateControls, so these handlers run during
            // Update.
            player1AddButton.OnButtonClicked += OnPlayer1AddButtonClicked;
            player2AddButton.OnButtonClicked += OnPlayer2AddButtonClicked;
            startButton.OnButtonClicked += OnStartButtonClicked;
            stopButton.OnButtonClicked += OnStopButtonClicked;
        }

        public override void Update(int gameTickCount)
        {
            // Entities advance only while running, in the order players, bullets, effects, and
            // each manager sees all three. Controls update either way, so Start and Stop keep
            // responding.
            if (isRunningGame)
            {
                entityPlayersManager.UpdateEntities(gameTickCount, entityPlayersManager, entityBulletsManager, entityEffectsManager);
                entityBulletsManager.UpdateEntities(gameTickCount, entityPlayersManager, entityBulletsManager, entityEffectsManager);
                entityEffectsManager.UpdateEntities(gameTickCount, entityPlayersManager, entityBulletsManager, entityEffectsManager);
            }
            controlManager.UpdateControls();
        }

        public override void Draw(int gameTickCount)
        {
            // Entities are drawn with bilinear filtering. The mode is then set back to nearest so
            // the panel and icons draw unfiltered.
            Libs.DX.SetDrawMode(Libs.DX.DX_DRAWMODE_BILINEAR);
            entityPlayersManager.DrawEntities(gameTickCount);
            entityBulletsManager.DrawEntities(gameTickCount);
            entityEffectsManager.DrawEntities(gameTickCount);
            Libs.DX.SetDrawMode(Libs.DX.DX_DRAWMODE_NEAREST);

            // The panel is drawn after the entities, so it covers anything at x 600 or more.
            // Controls go on top. The one-pixel outline at y 143 separates the player 1 section
            // from the player 2 section, which starts at y 150.
            Libs.DX.DrawBox(600, 0, 800, 600, colorUIBack, Libs.DX.TRUE);
            controlManager.DrawControls();
            Libs.DX.DrawBox(600, 143, 800, 144, colorUIPartition, Libs.DX.FALSE);
        }

        private void OnPlayer1AddButtonClicked()
        {
            LoadPlayer(0);
        }

        private void OnPlayer2AddButtonClicked()
        {
            LoadPlayer(1);
        }

        private void OnStartButtonClicked()
        {
            // While running, neither player can be replaced and Start cannot be clicked again.
            player1AddButton.Enabled = false;
            player2AddButton.Enabled = false;
            startButton.Enabled = false;
            stopButton.Enabled = true;
            isRunningGame = true;
        }

        private void OnStopButtonClicked()
        {
            player1AddButton.Enabled = true;
            player2AddButton.Enabled = true;
            startButton.Enabled = true;
            stopButton.Enabled = false;
            isRunningGame = false;
            entityBulletsManager.DeleteAll();
            entityEffectsManager.DeleteAll();

            for (int i = 0; i < entityPlayersManager.MaxEntities; i++)
            {
                EntityPlayer entity = (EntityPlayer)entityPlayersManager.GetEntity(i);
                if (entity != null)
                {
                    double x = 0;
                    // PlayerType picks the start X. Any value other than 0 or 1 leaves x at 0.
                    switch (entity.PlayerType)
                    {
                        case 0:
                            x = Player1DefaultX;
                            break;
                        case 1:
                            x = Player2DefaultX;
                            break;
                    }
                    // Rebuilding reloads the program from the file; a file that can no longer be
                    // loaded is reported as LoadPlayer does, and its side is left as it was.
                    try
                    {
                        // The same program path and type go back into the same slot i.
                        entityPlayersManager.OverwriteEntity(new EntityPlayer(x, PlayerDefaultY, 0, entity.PlayerProgramPath, entityBulletsManager, entity.PlayerType), i);
                    }
                    catch (Exception ex) when (ex is BadImageFormatException || ex is System.IO.IOException)
                    {
                        Console.WriteLine(ex);
                        MessageBox.Show("'" + entity.PlayerProgramPath + "'の読み込みに失敗しました。", "Write For Fighting", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        private void LoadPlayer(int playerID)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Title = "機体プログラムを開く";
                dialog.Filter = "機体プログラム(*.dll)|*.dll";
                // If the dialog is cancelled, nothing changes.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    EntityPlayer entityPlayer = null;
                    try
                    {
                        double x = 0;
                        switch (playerID)
                        {
                            case 0:
                                x = Player1DefaultX;
                                break;
                            case 1:
                                x = Player2DefaultX;
                                break;
                        }
                        entityPlayer = new EntityPlayer(x, PlayerDefaultY, 0, dialog.FileName, entityBulletsManager, playerID);
                        // This replaces whatever player already held the slot for this ID.
                        entityPlayersManager.OverwriteEntity(entityPlayer, playerID);
                    }
                    catch (BadImageFormatException ex)
                    {
                        Console.WriteLine(ex);
                        MessageBox.Show("'" + dialog.FileName + "'は有効な機体プログラムではありません。", "Write For Fighting", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Returning here skips the label update, so the panel keeps its previous
                        // text.
                        return;
                    }
                    catch (System.IO.IOException ex)
                    {
                        Console.WriteLine(ex);
                        MessageBox.Show("'" + dialog.FileName + "'の読み込みに失敗しました。", "Write For Fighting", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // This is reached only when building and storing the player both succeeded.
                    UpdatePlayerInfoView(playerID, entityPlayer.Player);
                }
            }
        }

        private void UpdatePlayerInfoView(int playerID, Player player)
        {
            TextLabel nameText = null;
            TextLabel infoText = null;

            switch (playerID)
            {
                case 0:
                    nameText = player1NameText;
                    infoText = player1InfoText;
                    break;
                case 1:
                    nameText = player2NameText;
                    infoText = player2InfoText;
                    break;
            }

            // The name, author and version shown come from PlayerAssemblyLoader.GetPlayerInfo for
            // the loaded player.
            PlayerProgramAttribute info = PlayerAssemblyLoader.GetPlayerInfo(player);

            nameText.Text = info.Name;
            // The info label splits this at '\n' and shows it as two lines, author then version.
            infoText.Text = "開発者:" + info.Author + "\nバージョン:" + info.Version;
        }

    }
}
