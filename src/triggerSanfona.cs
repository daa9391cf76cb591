/*
 * Plays a scraping sound while a short downward ray from this object hits a non-trigger collider.
 * Each frame the AudioSource volume fades up while the ray hits and down while it misses, and the
 * result is capped by the bus speed.
 */
using UnityEngine;

public class triggerSanfona : MonoBehaviour {

	public AudioSource ASsomSanfonaRaspando;
	bool podeTocar;
	float volumeTemp;
	public Cyvevia.CYVEVIAControlesBus scriptCyveviaCtrlBus;
	public float dist = 0.15f;
	Vector3 dir=new Vector3(0,-1,0);
	RaycastHit hit;

	void Awake(){
		if (!ASsomSanfonaRaspando) {
			Debug.LogError ("Faltou add o som raspando no trigger da sanfona!");
			Destroy (this);
		}
	}

	void Update(){
		if (Physics.Raycast (transform.position, dir, out hit, dist, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore)) {
			podeTocar = true;
		} else{
			podeTocar = false;
		}
		volumeTemp = ASsomSanfonaRaspando.volume;
		if (podeTocar) {
			ASsomSanfonaRaspando.enabled = true;
			// Volume rises at 2 per second, so full volume takes 0.5 s. It falls at 0.3 per
			// second, so fading out takes about 3.3 s, and the source is disabled once it reaches
			// 0.
			volumeTemp += Time.deltaTime * 2;
		} else {
			volumeTemp -= Time.deltaTime * 0.3f;
			if (volumeTemp <= 0f) {
				ASsomSanfonaRaspando.enabled = false;
			}
		}
		// Speed caps the volume: 10 km/h allows 0.5, and 20 km/h or more allows 1 after the second
		// clamp. A stopped bus is silent, though the source stays enabled while the ray hits.
		volumeTemp=Mathf.Clamp (volumeTemp, 0, scriptCyveviaCtrlBus.speedkmh / 20f);
		ASsomSanfonaRaspando.volume=Mathf.Clamp (volumeTemp, 0, 1f);
	}
}
