/*
 * Shield views that ride on their owner ship as processes. ShieldView caches the owner as a
 * GenericViewShip, registers itself with ApplicationManager and counts bullets absorbed by player
 * shields. ShieldView_Base loads a shield prefab named in the definition's view parameters,
 * parents it to the ship, and stops its process once that object is gone.
 */
using UnityEngine;

namespace SyderRetro
{
    public class ShieldView : telvaTro.Processes.Process, ISyderRetroView
    {
        public ShieldDef def;
        public ShieldLogic_Base logic;
        public IWeaponable owner;

        protected GenericViewShip _genericShip;
        public GenericViewShip ownerShip { get { return _genericShip; } }
        public override void Initialize() 
        {
            // ownerShip and subclasses read this field, so the owner should be a GenericViewShip;
            // any other type gives null here.
            _genericShip = owner as GenericViewShip;
            base.Initialize();
            ApplicationManager.Run( this );
        }
        public override void Update()
        {
            base.Update();
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        public virtual void CollisionWithBullet( Bullet bullet )
        {
            if ( logic.parentShip is PlayerLogicShip )
            {
                SyderRetroStats.Self.LevelStatAdd( "PlayerAbsorbedBullets", 1f);
            }
        }
    }

    public class ShieldView_Base : ShieldView
    {
        private const string PREFAB = "ShieldPrefab";

        protected GameObject _shieldGO;

        public override void Initialize()
        {
            base.Initialize();

            var dict = def.viewClassParams;
            // A missing ShieldPrefab falls back to Shield01.
            string prefabName = dict.ContainsKey(PREFAB) ? dict[PREFAB] : "Shield01";

            _shieldGO = ResourcesManager.Self.LoadCommonPreafab( prefabName );
            _shieldGO.transform.parent = _genericShip.shipGameObject.transform;
            _shieldGO.transform.localPosition = Vector3.zero;
        }
        public override void Update()
        {
            base.Update();

            // Unity's overloaded equality makes a destroyed shield object compare equal to null,
            // so the process stops itself once the prefab instance is gone.
            if ( _shieldGO == null )
            {
                ApplicationManager.Stop(this);
                return;
            }
        }

        public override void CollisionWithBullet(Bullet bullet)
        {
            base.CollisionWithBullet(bullet);
        }

        public override void Destroy()
        {
            base.Destroy();
            GameObject.Destroy(_shieldGO);
        }
    }

}
