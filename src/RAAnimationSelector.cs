/*
 * Loops animations by Invoke: Selector sets animator flags, Restart clears them one second later,
 * then Restart reschedules Selector after TiempoEntreAnimaciones seconds.
 */
using UnityEngine;

public class RAAnimationSelector : MonoBehaviour {

	public Animator Character;
	public Animator ExtraCharacter;
	public int TiempoEntreAnimaciones;
	int index;

	void Start () {

		Invoke ("Selector",1);
	
	}//Finaliza Start

	void Selector (){

		index = Random.Range (0, 100);

		// Integer Random.Range excludes 100, so values 0 to 50 (51 of 100) play the two-character
		// animation.
		if(index <= 50){
			Character.SetBool ("Empujando", true);
			ExtraCharacter.SetBool ("Montando", true);
		}else{
			Character.SetBool ("Montando", true);
		}

		Invoke ("Restart", 1);
		index = 0;

	}//Finaliza Selector

	void Restart (){

		Character.SetBool ("Empujando", false);
		ExtraCharacter.SetBool ("Montando", false);

		Character.SetBool ("Montando", false);

		Invoke ("Selector", TiempoEntreAnimaciones);

	}//Finaliza Restart

}//Finaliza Script
