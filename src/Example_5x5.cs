/*
 * Cycles a 5x5 dot matrix through four patterns, changing every half second, and turns the parent
 * object about its Y axis.
 */
using UnityEngine;

using Leguar.DotMatrix;

public class Example_5x5 : MonoBehaviour{

	public DotMatrix dotMatrix;

	private DisplayModel displayModel;

	private int state;

	private float runner, rotation;

	private void Start(){
		displayModel = dotMatrix.GetDisplayModel();

		state = 0;

		runner = 0f;

		rotation = 0f;
	}

	private void Update(){
		runner -= Time.deltaTime;

		if(runner <= 0f){
			// Because runner starts at zero, the first frame moves to state 1, and the order runs
			// 1, 2, 3, 0.
			state = (state + 1) % 4;

			if(state == 0){
				displayModel.Clear();
				
				displayModel.FillRow(2);
			} else if(state == 1){
				displayModel.Clear();
				
				for(int i = 0; i < 5; i++){
					displayModel.SetDot(i, i, true);
				}
			} else if(state == 2){
				displayModel.Clear();
				
				displayModel.FillColumn(2);
			} else if(state == 3){
				displayModel.SetFullContent(new int[,]{ {0,0,0,0,1}, {0,0,0,1,0}, {0,0,1,0,0}, {0,1,0,0,0}, {1,0,0,0,0} });
			}

			// Adding to runner instead of resetting it keeps the average period at 0.5 s even when
			// a frame overshoots.
			runner += 0.5f;
		}
	
		rotation = (rotation + Time.deltaTime * 0.2f) % Mathf.PI;

		// rotation wraps at π, so 1+cos falls from 2 to 0 and the yaw sweeps from 360 to 0 degrees
		// over about 15.7 s.
		transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0f, (1f + Mathf.Cos(rotation)) * 180f, 0f));
	}
	
}
