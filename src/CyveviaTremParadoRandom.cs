using UnityEngine;

public class CyveviaTremParadoRandom : MonoBehaviour {

	public GameObject objPraAtivar;
	public int chanceDeAparecerEm100 = 10;

	void Awake () {
		try{
			// Range(0,100) gives 0..99, so a chance of 10 succeeds on 10 of 100 values; the catch
			// hides a missing object.
			objPraAtivar.SetActive (Random.Range (0, 100) < chanceDeAparecerEm100);
		}catch{
		}
	}
}
