/*
 * On Start, removes its GameObject when the feature named by its type is unavailable. Rating goes
 * when PlatformSpecifics.canRate is false, Facebook when both like-share flags are off, and
 * blocked content when BLOCKED_CONTENT is off.
 */
using UnityEngine;
using scene;
using model;

namespace scene
{
	public class SceneObjectAvailable : MonoBehaviour
	{		
		public PlatformSpecifics.Type type;
		
		void Start()
		{
			if(type == PlatformSpecifics.Type.RATE)
			{
				if(!PlatformSpecifics.canRate())
				{
					destroyObject(this.gameObject, true);
				}
			}
			else if(type == PlatformSpecifics.Type.FACEBOOK)
			{
				if(!Constants.HAS_FACEBOOK_LIKE_SHARE_BROWSER && !Constants.HAS_FACEBOOK_LIKE_SHARE_SDK)
				{
					destroyObject(this.gameObject, true);
				}
			}
			else if(type == PlatformSpecifics.Type.BLOCKED)
			{
				if(!Constants.BLOCKED_CONTENT)
				{
					destroyObject(this.gameObject, false);
				}
			}
		}
		
		/// <summary>
		/// The halo object, named after obj plus "Halo", is searched for only when an ObjectHalo
		/// component is attached; the BLOCKED case keeps its halo.
		/// </summary>
		private void destroyObject(GameObject obj, bool destroyHalo)
		{
			if(destroyHalo)
			{
				ObjectHalo halo = obj.transform.GetComponent<ObjectHalo>();
				if(halo != null)
				{
					GameObject haloObj = GameObject.Find(obj.name + "Halo");
					if(haloObj != null)
					{
						GameObject.DestroyObject(haloObj);
					}
				}
			}
			GameObject.DestroyObject(obj);
		}
		
		void Update()
		{
		}
	}
}
