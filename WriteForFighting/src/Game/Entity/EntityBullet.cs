/*
 * A shot that flies straight along the velocity it was given at launch, never clamped to the
 * field, and dies once it is 10 units outside it. Each update it tests overlap against every craft
 * of another PlayerType, removing one health per hit and leaving a small explosion.
 */
using WriteForFighting.Game.Asset;
using WriteForFighting.Game.Entity.Effect;

namespace WriteForFighting.Game.Entity
{
    /// <summary>
    /// 弾丸を扱う <see cref="EntityBase"/> のクラスです。
    /// </summary>
    internal class EntityBullet : EntityBase
    {
        /// <summary>
        /// 弾を発射したプレイヤーを取得します。
        /// </summary>
        public EntityPlayer LanchedPlayer { get; private set; }

        /// <summary>
        /// <see cref="EntityBullet"/> クラスのコンストラクタです。
        /// </summary>
        /// <param name="par1X">実体の座標のx成分を指定します。</param>
        /// <param name="par2Y">実体の座標のy成分を指定します。</param>
        /// <param name="par3Angle">実体の、0をx軸とした場合の角度を表すラジアンを指定します。</param>
        public EntityBullet(double par1X, double par2Y, double par3Angle, EntityPlayer par4LaunchedPlayer)
            : base(par1X, par2Y, par3Angle)
        {
            CollisionCircleRadius = 3;
            IsOverableField = true;
            LanchedPlayer = par4LaunchedPlayer;
        }

        /// <summary>
        /// <see cref="EntityBullet"/> クラスは、独自の処理として衝突判定などを行います。
        /// </summary>
        protected override void OnUpdate(int par1GameTickCount, EntityManager par2PlayersManager,
            EntityManager par3BulletsManager, EntityManager par4EffectsManager)
        {
            // Flagging the bullet dead does not return, so the hit test below still runs this
            // tick.
            if (GetIsOverField())
            {
                IsDeath = true;
            }
            foreach (var entity in par2PlayersManager.Entities)
            {
                var player = (EntityPlayer)entity;
                // The cast requires the players manager to hold only EntityPlayer instances or
                // empty slots. The test uses both cached centres from before this tick's move.
                // There is no break, so a bullet overlapping two enemy crafts damages both.
                if (player != null && player.PlayerType != LanchedPlayer.PlayerType && GetIsHitEntity(player))
                {
                    // The craft's death is handled in its own next Update, once its Health reaches
                    // 0.
                    player.Health--;
                    par4EffectsManager.SpawnEntity(new EntityEffectExplosion(X, Y, true));
                    IsDeath = true;
                }
            }
        }

        protected override void OnDraw(int par1GameTickCount)
        {
            Libs.DX.SetDrawMode(Libs.DX.DX_DRAWMODE_BILINEAR);
            // Rotates the sprite about its point (4.5, 5) at scale 1. The launcher's PlayerType
            // selects which bullet image is drawn.
            Libs.DX.DrawRotaGraph2F((float)X, (float)Y,
                4.5f, 5f, 1, Angle, Drawable.Bullets[LanchedPlayer.PlayerType], Libs.DX.TRUE);
            Libs.DX.SetDrawMode(Libs.DX.DX_DRAWMODE_NEAREST);
        }

        private bool GetIsOverField()
        {
            // Example: X = -11 gives -11 + 10 = -1, which is below 0, so the bullet is out; X = -9
            // is still inside.
            return (X + 10 < 0.0 || 600 < X - 10 || Y + 10 < 0.0 || 600 < Y - 10);
        }
    }
}
