/*
 * Looks up sprites by exact name and spawns a fire explosion effect under the ParticlesPosition
 * object.
 */
using UnityEngine;

public class ReferenceScript : MonoBehaviour {
	public Sprite[] sprites;
	GameObject Effect;
	void DestroyMainMenu(){
		Destroy (GameObject.FindWithTag ("MainMenu"));
	}

	internal Sprite GetSprite(string name)
	{
		for(int i=0;i<sprites.Length;i++)
		{
			if(sprites[i].name.Equals(name))
				return sprites[i];
		}
		// No name match yields null; with duplicate names the first in the array wins.
		return null;
	}

	public void InstantiateEffect(){
		Effect = (GameObject)Instantiate (Resources.Load ("Effects/FireExplosion"));
		Effect.transform.parent = GameObject.Find ("ParticlesPosition").transform;
		// Zeroing local position after parenting places the effect exactly at ParticlesPosition.
		Effect.transform.localPosition = Vector3.zero;
	}
}
