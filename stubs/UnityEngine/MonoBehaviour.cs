// Stand-in for Unity's UnityEngine.MonoBehaviour (engine): script base class; messages are found by name, coroutines run per frame.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Number of this behaviour's coroutines still running.
        internal int _coroutines;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (_destroyed || (object)_gameObject == null || _gameObject._isAsset || !_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }
    }
}
