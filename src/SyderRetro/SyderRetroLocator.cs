/*
 * Declares an empty locator type with only a parameterless constructor.
 */
using UnityEngine;

namespace SyderRetro {
	public class SyderRetroLocator {
		public SyderRetroLocator () {
		}
	}

}
