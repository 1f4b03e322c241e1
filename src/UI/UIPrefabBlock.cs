/*
 * Replaces itself at Awake with an instance of prefab under the same parent, then destroys its own
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI
{
	public class UIPrefabBlock : MonoBehaviour
	{
		public GameObject prefab;
		
		private void Awake()
		{
			Instantiate(prefab, gameObject.transform.parent, false);
			
			Destroy(gameObject);
		}
	}
}
