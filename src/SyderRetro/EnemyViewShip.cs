/*
 * Base view for enemy ships: builds the view subclass whose name matches a logic ship's class, and
 * plays hit effects driven by the logic's attributes. Update blinks the ship while the FX_flash
 * attribute counts down and raises a material float while FX_white is positive, restoring each
 * once it ends. The static LAST_HIT holds the view last struck by a bullet or ship.
 */
using System;
using UnityEngine;
using telvaTro.Factories;

namespace SyderRetro
{
    public class EnemyViewShip : GenericViewShip
    {
        /// <summary>
        /// Set on every bullet or ship collision enter, and cleared only by the death of the ship
        /// it points at.
        /// </summary>
        public static EnemyViewShip LAST_HIT;
        protected Transform _shipPartsContainer;

        public float _rollAmount = 0;

        protected bool fxFlash = false;
        protected bool fxWhite = false;
        protected AttributeLogic fxAttribute;
        protected AttributeLogic whiteAttribute;
        protected bool _lastResult;

        public static EnemyViewShip CreateFromLogic(EnemyLogicShip enemyShipLogic)
        {
            // Swaps the base logic name for the base view name, so EnemyLogicShip_CannonTurret
            // maps to SyderRetro.EnemyViewShip_CannonTurret.
            string _classname = "SyderRetro." + enemyShipLogic.GetType().Name.Replace( typeof(EnemyLogicShip).Name,typeof(EnemyViewShip).Name );

            System.Type _TYPE = ReflectionUtils.GetTypeUsingAssembly( _classname, new SyderRetroLocator() );

            if ( _TYPE == null )
            {
                Trace.LogError( _classname+" view class must be defined!" );
                // Callers get null when no matching view class exists, after the error is logged.
                return null;
            }

            // The found type needs a parameterless constructor.
            var _enemyViewShip = Activator.CreateInstance(_TYPE) as EnemyViewShip;
                _enemyViewShip.logic = enemyShipLogic;
                _enemyViewShip.collisionTag = "Enemy";

            return _enemyViewShip;
        }

        protected override GameObject GetPrefab( string shipPrefabName )
        {
            return ResourcesManager.Self.LoadViewEnemyShipPreafab( shipPrefabName );
        }

        public override void Update()
        {
            base.Update();

            if (shipGameObject==null)
            {
                return;
            }

            // Cached after the first frame that has a ship object.
            if ( fxAttribute == null )
            {
                fxAttribute = logic.attributes.GetAttribute("FX_flash");
            }

            if ( fxAttribute.floatValue > 0 )
            {
                fxFlash=true;
                fxAttribute.floatValue -= Time.deltaTime;

                // FX_flash counts down in seconds at 15 steps per second: 0.4 gives step 6 (shown)
                // and 0.35 gives step 5 (hidden), so visibility flips every 1/15 s.
                var _blinkStep = (int)(fxAttribute.floatValue * 15f);

                bool _visible = (_blinkStep%2)==0;
                GameObjectFactory.SetGameObjectRendererRecursive(shipGameObject, _visible );
            }
            else if (fxFlash)
            {
                GameObjectFactory.SetGameObjectRendererRecursive(shipGameObject, true );
                fxFlash = false;
            }

            if ( whiteAttribute == null )
            {
                whiteAttribute = logic.attributes.GetAttribute("FX_white");
            }

            // FX_white is not decreased here, so the effect lasts until other code lowers it.
            if ( whiteAttribute.floatValue>0 )
            {
                fxWhite=true;

                GameObjectFactory.SetGameObjectMaterialFloatRecursive( shipGameObject, "_Sbrillume", 1f );
            }
            else if (fxWhite)
            {
                GameObjectFactory.SetGameObjectMaterialFloatRecursive( shipGameObject, "_Sbrillume", 0f );
                fxWhite = false;
            }


        }

        protected override void ShipDeath()
        {
            CreateACloneAndAddPrefabAsChild();
            // Each enemy death adds 1 to the shared camera shake, on top of any increase a
            // subclass makes.
            GameCameraView.shakeForce+=1;

            if ( LAST_HIT == this )
            {
                LAST_HIT = null;
            }

            base.ShipDeath();
        }

        public override bool IsOnScreen()
        {
            return base.IsOnScreen();
        }

        protected override void hCollisionEnterWithBullet( Bullet otherCollisableBullet )
        {
            base.hCollisionEnterWithBullet(otherCollisableBullet);

            LAST_HIT = this;
        }

        protected override void hCollisionEnterWithShip( GenericViewShip otherCollisableShip )
        {
            base.hCollisionEnterWithShip(otherCollisableShip);

            LAST_HIT = this;
        }
        #region DefaultAttempts

        protected void DefaultHitFx( Bullet otherCollisableBullet )
        {
        }

        protected void DefaultHitShipFx()
        {
        }
        protected void DefaultExplosionFx()
        {
            if ( _shipGameObject!=null )
            {
            }
        }
        #endregion

    }
}
