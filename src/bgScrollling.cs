/*
 * Scrolls the material's main texture horizontally over time. Because the material is shared, the
 * offset is restored on disable.
 */
using UnityEngine;

public class bgScrollling : MonoBehaviour {
	
	public float speed;
	private Vector2 savedOffset;

	void Start ()
	{
		savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset ("_MainTex");
		GameObject.Find ("collision").GetComponent<ParticleSystem> ().GetComponent<Renderer>().sortingOrder = 50;
		GameObject.Find ("collision").GetComponent<ParticleSystem>().Play ();
		 GameObject.Find ("partical1").GetComponent<ParticleSystem> ().GetComponent<Renderer>().sortingOrder = 50;
		GameObject.Find ("partical1").GetComponent<ParticleSystem>().Play ();
	}

	void Update () {
		// The offset wraps into the range from 0 up to 1; for example, with speed 0.1 at 12 s, 1.2
		// becomes 0.2.
		float x = Mathf.Repeat (Time.time * speed, 1);
		Debug.Log("X1 :" + x);
		Vector2 offset = new Vector2 (x,0);
		GetComponent<Renderer> ().sharedMaterial.SetTextureOffset ("_MainTex", offset);
	}

	void OnDisable ()
	{
		// Writing to sharedMaterial changes every renderer that uses the material, so the offset
		// saved at Start is put back here.
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", savedOffset);
	}

}
