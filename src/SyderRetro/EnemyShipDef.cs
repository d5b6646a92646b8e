/*
 * Declares enemy ship definitions as a distinct type that adds no members to GenericShipDef.
 */
using EZObjectPools;
using System.Xml.Serialization;
using UnityEngine;
using System.Runtime.CompilerServices;


namespace SyderRetro
{
	public class EnemyShipDef:GenericShipDef
	{
		
	}
}
