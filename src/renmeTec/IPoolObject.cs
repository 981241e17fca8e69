/*
 * Callbacks a pool object receives before it is locked or unlocked.
 */
using UnityEngine;

namespace renmeTec
{
	internal interface IPoolObject {

		void onBeforeLock ();

		void onBeforeUnlock ();
	}
}
