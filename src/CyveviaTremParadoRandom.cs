using UnityEngine;

public class CyveviaTremParadoRandom : MonoBehaviour {

	public GameObject objPraAtivar;
	public int chanceDeAparecerEm100 = 10;

	void Awake () {
		try{
			// Range(0,101) gives 0..100, so a chance of 10 succeeds on 11 of 101 values; the catch
			// hides a missing object.
			objPraAtivar.SetActive (Random.Range (0, 101) <= chanceDeAparecerEm100);
		}catch{
		}
	}
}
