namespace WriteForFighting.Game.Entity.Effect
{
    /// <summary>
    /// エフェクトを扱う <see cref="EntityBase"/> のクラスです。
    /// </summary>
    internal abstract class EntityEffectBase : EntityBase
    {
        /// <summary>
        /// <see cref="EntityEffectBase"/> クラスのコンストラクタです。
        /// </summary>
        /// <param name="par1X">実体の座標のx成分を指定します。</param>
        /// <param name="par2Y">実体の座標のy成分を指定します。</param>
        public EntityEffectBase(double par1X, double par2Y) : base(par1X, par2Y, 0.0)
        {
        }

        /// <summary>
        /// <see cref="EntityEffectBase"/> クラスは、独自のこの処理を実装しません。
        /// </summary>
        protected override void OnUpdate(int par1GameTickCount,
            EntityManager par2PlayersManager,
            EntityManager par3BulletsManager, EntityManager par4EffectsManager)
        {
        }
    }
}
