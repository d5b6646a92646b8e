/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;
using SyderRetro;
using telvaTro.Events;

public class ChunkColliderScriptOLD : MonoBehaviour {
	
}
