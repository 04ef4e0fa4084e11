/*
 * Loads every image the game draws through DX Library and keeps the graphic handles in static
 * properties that entities index while drawing. Init must run before any entity is created or
 * drawn, because EntityEffectExplosion copies the effect array references in its constructor.
 * Loading stops at the first failure with a FileLoadException that names the file. Handles loaded
 * before that point stay set, and the properties after it keep their defaults.
 */
namespace WriteForFighting.Game.Asset
{
    /// <summary>
    /// 描画データを保持するクラスです。
    /// </summary>
    static class Drawable
    {
        private const string LoadWrongMessage = "ファイルの読み込みに失敗しました。";
        private const string GraphExtension = ".png";

        /// <summary>
        /// 機体1種類のグラフィックハンドルが格納されている配列です。
        /// </summary>
        public static int[] Players { get; private set; }

        /// <summary>
        /// 弾丸5種類のグラフィックハンドルが格納されている配列です。
        /// </summary>
        public static int[] Bullets { get; private set; }

        /// <summary>
        /// 左メニューの「開く」ボタンのグラフィックハンドルです。
        /// </summary>
        public static int IconOpen { get; private set; }

        /// <summary>
        /// 左メニューの「再生」ボタンのグラフィックハンドルです。
        /// </summary>
        public static int IconPlay { get; private set; }

        /// <summary>
        /// 左メニューの「停止」ボタンのグラフィックハンドルです。
        /// </summary>
        public static int IconStop { get; private set; }

        /// <summary>
        /// 機体が破壊された時に再生される爆発エフェクトのグラフィックハンドルです。
        /// </summary>
        public static int[] EffectExplosion { get; private set; }

        /// <summary>
        /// 弾丸が機体に命中した時に再生される爆発エフェクトのグラフィックハンドルです。
        /// </summary>
        public static int[] EffectSmallExplosion { get; private set; }

        /// <summary>
        /// 描画データを初期化します。
        /// </summary>
        /// <exception cref="System.IO.FileLoadException"/>
        public static void Init()
        {
            //機体画像 読み込み
            Players = new int[2];
            // Cuts player.png into two 60x60 cells, one above the other, and writes the result
            // into Players starting at index 0.
            if (Libs.DX.LoadDivGraph(@"asset\graph\player.png", 2, 1, 2, 60, 60, out Players[0]) == -1)
            {
                throw new System.IO.FileLoadException(LoadWrongMessage, @"asset\graph\player.png");
            }

            //弾丸画像 読み込み
            Bullets = new int[5];
            // Files bullet0.png to bullet4.png go to the matching indices. EntityBullet picks one
            // by its launcher's PlayerType, so player types must stay within 0 to 4.
            for (int i = 0; i < 5; i++)
            {
                string path = @"asset\graph\bullets\bullet" + i + GraphExtension;
                // LoadGraph signals failure with -1, which is checked next; any other value is
                // kept as the handle.
                Bullets[i] = Libs.DX.LoadGraph(path);
                if (Bullets[i] == -1)
                {
                    throw new System.IO.FileLoadException(LoadWrongMessage, path);
                }
            }
            

            //左メニューアイコン 読み込み
            IconOpen = Libs.DX.LoadGraph(@"asset\graph\icons\open.png");
            if (IconOpen == -1)
            {
                throw new System.IO.FileLoadException(LoadWrongMessage, @"asset\graph\icons\open.png");
            }
            IconPlay = Libs.DX.LoadGraph(@"asset\graph\icons\play.png");
            if (IconPlay == -1)
            {
                throw new System.IO.FileLoadException(LoadWrongMessage, @"asset\graph\icons\play.png");
            }
            IconStop = Libs.DX.LoadGraph(@"asset\graph\icons\stop.png");
            if (IconStop == -1)
            {
                throw new System.IO.FileLoadException(LoadWrongMessage, @"asset\graph\icons\stop.png");
            }

            //爆発エフェクト 読み込み
            EffectExplosion = new int[7];
            // Cuts the sheet into seven 60x60 cells in a single row, stored left to right as
            // indices 0 to 6. EntityEffectExplosion plays them in that order and retires after
            // index 6.
            if (Libs.DX.LoadDivGraph(@"asset\graph\effects\explosion.png", 7, 7, 1, 60, 60, out EffectExplosion[0])
                == -1)
            {
                throw new System.IO.FileLoadException(LoadWrongMessage, @"asset\graph\effects\explosion.png");
            }
            //弾丸命中小エフェクト 読み込み
            EffectSmallExplosion = new int[7];
            // Uses the same seven-cell layout as the large explosion, so both arrays can be played
            // by the same frame-stepping code.
            if (Libs.DX.LoadDivGraph(@"asset\graph\effects\smallexplosion.png",7,7,1,60,60,out EffectSmallExplosion[0])
                == -1)
            {
                throw new System.IO.FileLoadException(LoadWrongMessage, @"asset\graph\effects\smallexplosion.png");
            }
        }
    }
}
