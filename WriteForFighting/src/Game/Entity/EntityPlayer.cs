/*
 * A craft steered by a user-supplied program, whose Player subclass the constructor loads from an
 * assembly file. Each update passes Player.Update snapshots of this craft, the first other craft
 * and all enemy bullets, together with a fresh Rudder. The Rudder's requests then become a new
 * angle, a forward velocity that EntityBase.Update applies afterwards, and at most one bullet
 * every 30 updates. Drawing adds a name label and a health bar.
 */
using System.Collections.Generic;
using WriteForFighting.FightingAPI;
using WriteForFighting.Game.Asset;
using WriteForFighting.Game.Entity.Effect;

namespace WriteForFighting.Game.Entity
{
    /// <summary>
    /// プレイヤーを扱う <see cref="EntityBase"/> のクラスです。
    /// </summary>
    internal class EntityPlayer : EntityBase
    {
        private const int HealthBarMaxLong = 60;
        private static int colorNameBack = Libs.DX.GetColor(255, 255, 255);
        private static int colorNameString = Libs.DX.GetColor(0, 0, 0);
        private static int colorHealthBarEdge = Libs.DX.GetColor(0, 0, 0);
        private static int colorHealthBar = Libs.DX.GetColor(0, 0, 255);

        /// <summary>
        /// Read only for the enemy bullet snapshots; new bullets go to the manager passed into
        /// OnUpdate.
        /// </summary>
        private EntityManager entityBulletsManager;

        public Player Player { get; private set; }
        public string PlayerProgramPath { get; private set; }
        /// <summary>
        /// Separates friend from foe for bullets and indexes Drawable.Bullets, so it must stay
        /// within 0 to 4.
        /// </summary>
        public int PlayerType { get; private set; }

        private string playerName;

        private int playerNameStringLong;

        private bool isRequestedToLanchABullet;


        /// <summary>
        /// <see cref="EntityPlayer"/> クラスのコンストラクタです。
        /// </summary>
        /// <param name="par1X">実体の座標のx成分を指定します。</param>
        /// <param name="par2Y">実体の座標のy成分を指定します。</param>
        /// <param name="par3Angle">実体の、0をx軸とした場合の角度を表すラジアンを指定します。</param>
        /// <param name="par4PlayerProgramPath">プレイヤーの機体プログラムファイルパスを指定します。</param>
        /// <param name="par5EntityBulletsManager">ゲーム内の <see cref="EntityBullet"/> を保持する <see cref="EntityManager"/> を指定します。</param>
        /// <param name="par6PlayerType">プレイヤーの種類を指定します。デフォルトは0です。</param>
        /// <exception cref="System.BadImageFormatException">指定したプレイヤーの機体プログラムファイルに問題があったとき。</exception>
        /// <exception cref="System.IO.IOException">指定したプレイヤーの機体プログラムファイルの読み込み中にエラーが発生した場合。</exception>
        /// <exception cref="System.Security.SecurityException">呼び出し元に必要なアクセス許可がない場合</exception>
        public EntityPlayer(double par1X, double par2Y, double par3Angle, string par4PlayerProgramPath,
            EntityManager par5EntityBulletsManager, int par6PlayerType = 0)
            : base(par1X, par2Y, par3Angle)
        {
            // The collision circle has radius 12 and sits 5 units from the position along the
            // rotated offset. Five hits take Health from 5 down to 0.
            CollisionCircleRadius = 12;
            CollisionBoxRelativeX = 0;
            CollisionBoxRelativeY = 5;
            MaxHealth = 5;
            Health = 5;
            PlayerProgramPath = par4PlayerProgramPath;
            Player = PlayerAssemblyLoader.GetPlayerInstanceFromAssembly(PlayerProgramPath);
            entityBulletsManager = par5EntityBulletsManager;
            PlayerType = par6PlayerType;
            var info = PlayerAssemblyLoader.GetPlayerInfo(Player);
            playerName = info.Name;
            // Six pixels per Shift_JIS byte: a three-letter ASCII name is 18 px wide, and each
            // two-byte full-width character adds 12 px.
            playerNameStringLong = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(playerName) * 6;
        }

        protected override void OnUpdate(int par1GameTickCount, EntityManager par2PlayersManager,
            EntityManager par3BulletsManager, EntityManager par4EffectsManager)
        {
            var rudder = new Rudder();
            var myEntityInfo = new EntityInfo(X, Y, Angle, MaxHealth, Health);
            // All-zero info is passed when no other craft exists, or when the first one found is
            // dead.
            var enemyEntityInfo = new EntityInfo(0, 0, 0, 0, 0);
            foreach (var entity in par2PlayersManager.Entities)
            {
                var player = (EntityPlayer)entity;
                if (player != null && player != this)
                {
                    if (player.IsDeath)
                    {
                        // Stops at the first other craft even when it is dead, so no later crafts
                        // are examined.
                        break;
                    }

                    enemyEntityInfo = new EntityInfo(player.X, player.Y, player.Angle, player.MaxHealth, player.Health);
                    break;
                }
            }

            // The user program runs synchronously here with Age as its tick count, and anything it
            // throws propagates out of OnUpdate.
            Player.Update(myEntityInfo, enemyEntityInfo, GetEnemyBulletsInfo(), rudder, Age);

            Angle += rudder.AngleMoveSpeed;

            vector.x = 0;
            // Forward is negative y rotated by Angle. At Angle 0 the craft moves up the screen by
            // MaxMoveSpeed times MoveSpeed per update.
            vector.y = -Rudder.MaxMoveSpeed * rudder.MoveSpeed;
            vector.RotateVector(Angle);

            if (rudder.IsRequestedToLanchABullet)
            {
                isRequestedToLanchABullet = true;
            }
            // Shots fire only when Age is a multiple of 30. A request made at Age 31 is held and
            // fires at Age 60, so a craft shoots at most once per 30 updates.
            if (isRequestedToLanchABullet && Age % 30 == 0)
            {
                isRequestedToLanchABullet = false;
                Libs.Branonor.Vector firePos = new Libs.Branonor.Vector(0, -13);
                firePos.RotateVector(Angle);
                var bullet = new EntityBullet(X + firePos.x, Y + firePos.y, Angle, this);
                var movePower = new Libs.Branonor.Vector();
                movePower.y = -1.75;
                movePower.RotateVector(Angle);
                bullet.vector = movePower;
                Libs.DX.PlaySoundMem(Sound.Shoot, Libs.DX.DX_PLAYTYPE_BACK);
                // When the bullets manager has no free slot, the shot is dropped, although the
                // sound has already played.
                par3BulletsManager.SpawnEntity(bullet);
            }
        }

        protected override void OnDraw(int par1GameTickCount)
        {
            Libs.DX.DrawRotaGraph2F((float)X, (float)Y, 30.5f, 30f, 1, Angle, Drawable.Players[0], Libs.DX.TRUE);
            // Alpha 100 draws the name backdrop translucent; the call after it restores normal
            // blending for the later draws.
            Libs.DX.SetDrawBlendMode(Libs.DX.DX_BLENDMODE_ALPHA, 100);
            Libs.DX.DrawBox((int)X - playerNameStringLong / 2, (int)Y + 18, (int)X + playerNameStringLong / 2,
                (int)Y + 18 + 12, colorNameBack, Libs.DX.TRUE);
            Libs.DX.SetDrawBlendMode(Libs.DX.DX_BLENDMODE_NOBLEND, 0);
            Libs.DX.DrawStringFToHandle((float)X - playerNameStringLong / 2, (float)Y + 18, playerName, colorNameString,
                Font.GothicNormalAA);
            Libs.DX.DrawBox((int)(X - 30) - 1, (int)Y + 32 - 1, (int)(X + 30) + 1, (int)Y + 32 + 2 + 1,
                colorHealthBarEdge, Libs.DX.FALSE);
            if (0 < Health && Health != InfinityHealth)
            {
                // Example: Health 3 of 5 gives 60 * 3 / 5 = 36 px. The branch is skipped at 0 and
                // for InfinityHealth.
                int longHealthBar = (HealthBarMaxLong * Health) / MaxHealth;
                Libs.DX.DrawBox((int)(X - 30), (int)Y + 32, (int)(X - 30) + longHealthBar, (int)Y + 32 + 2,
                    colorHealthBar, Libs.DX.TRUE);
            }
        }

        protected override void OnDeath(int par1GameTickCount, EntityManager par2PlayersManager,
            EntityManager par3BulletsManager, EntityManager par4EffectsManager)
        {
            par4EffectsManager.SpawnEntity(new EntityEffectExplosion(X, Y, false));
        }

        /// <summary>
        /// Collects every living bullet fired by a craft of another PlayerType.
        /// </summary>
        private EntityInfo[] GetEnemyBulletsInfo()
        {
            var list = new List<EntityInfo>();
            foreach (var entity in entityBulletsManager.Entities)
            {
                // Bullets never set their health, so their snapshots carry InfinityHealth as both
                // MaxHealth and Health.
                if (entity is EntityBullet && !entity.IsDeath && ((EntityBullet)entity).LanchedPlayer.PlayerType != PlayerType)
                {
                    list.Add(new EntityInfo(entity.X, entity.Y, entity.Angle, entity.MaxHealth, entity.Health));
                }
            }
            return list.ToArray();
        }
    }
}
