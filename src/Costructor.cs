/*
 * A trigger on a track block that, when the player enters, either spawns the next block or
 * destroys its parent block. RaceManager's Dificulty selects a window of the Blocks array, and
 * higher difficulty moves the window toward the end of the array. A random piece from that window
 * is placed 22.5 degrees from the current block's rotation. Once difficulty reaches EspecialLevel,
 * a Load trigger spawns the special level instead and resets difficulty to the second threshold.
 */
using System;
using UnityEngine;

public enum TypeOfT{
	Load,
	Destroy
}

public class Costructor : MonoBehaviour {
	public TypeOfT TypeOfTrigger;
	private GameObject CurrentBlock;
	private GameObject[] Blocks;
	private GameObject specialBlock;
	private GameObject block;
	private int index;
	private int limInf, limSup = 3;
	private float dif1,dif2,dif3,specialLvl;

	// Use this for initialization
	void Start () {
		Blocks = RaceManager.Instance.Blocks;
		specialBlock = RaceManager.Instance.SpecialLevelGO;
		CurrentBlock = GetComponentInParent<WorldBlock>().gameObject;
		
		limInf = Blocks.Length / 4;

		dif1 = RaceManager.Instance.RangeDificulty.x;
		dif2 = RaceManager.Instance.RangeDificulty.y;
		dif3 = RaceManager.Instance.RangeDificulty.z;
		specialLvl = RaceManager.Instance.EspecialLevel;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// Example with 8 blocks and RangeDificulty (10,20,30): difficulty 5 picks indices 0-1,
			// 12 picks 0-3, 17 picks 2-3, and 22 picks 2-5. The midpoint between each pair of
			// thresholds splits that range into two windows.
			if (RaceManager.Instance.Dificulty < dif1) {
				limInf = 0;
				limSup = Blocks.Length / 4;
			} else if (RaceManager.Instance.Dificulty < dif1 + ((dif2 - dif1)/2)) {
				limInf = 0;
				limSup = Blocks.Length / 2;
			} else if (RaceManager.Instance.Dificulty < dif2) {
				limInf = Blocks.Length / 4;
				limSup = Blocks.Length / 2;
			} else if (RaceManager.Instance.Dificulty < dif2 + ((dif3 - dif2)/2)) {
				limInf = Blocks.Length / 4;
				limSup = (Blocks.Length / 4) * 3;
			} else if (RaceManager.Instance.Dificulty < dif3) {
				limInf = Blocks.Length / 2;
				limSup = (Blocks.Length / 4) * 3;
			} else if (RaceManager.Instance.Dificulty < dif3 + ((specialLvl - dif3)/2)) {
				limInf = Blocks.Length / 2;
				limSup = Blocks.Length;
			} else if(RaceManager.Instance.Dificulty < specialLvl) {
				limInf = (Blocks.Length / 4) * 3;
				limSup = Blocks.Length;
			} else {
				// At or beyond EspecialLevel, the return skips the normal spawn or destroy
				// handling below.
				if(TypeOfTrigger == TypeOfT.Load)
				{
					Invoke("CreateSpecial",0);
				}
				else if(TypeOfTrigger == TypeOfT.Destroy)
				{
					Destroy(CurrentBlock);
				}
				return;
			}
		}

		if(other.tag == "Player")
		{
			if(TypeOfTrigger == TypeOfT.Load)
			{
				Invoke("CreateBlock",0);
			}
			else if(TypeOfTrigger == TypeOfT.Destroy)
			{
				Destroy(CurrentBlock);
			}
		}
	}
	
	
	void CreateBlock()
	{
		do{
			// Integer Random.Range excludes limSup; the loop rerolls while the chosen entry equals
			// the current block.
			index = UnityEngine.Random.Range(limInf,limSup);
		}while(CurrentBlock.Equals(Blocks[index]));
		block = (GameObject)Instantiate(Blocks[index],Blocks[index].transform.position,Blocks[index].transform.rotation);
		// The new piece's x angle is the current block's present x angle minus 22.5 degrees, so it
		// keeps pace with the rotating track.
		block.transform.rotation *= CurrentBlock.transform.rotation * Quaternion.Euler(-22.5f,0,0);
	}

	void CreateSpecial()
	{
		// Resetting Dificulty to the second threshold sends the following blocks back to middle
		// windows of the array.
		RaceManager.Instance.Dificulty = dif2;
		block = (GameObject)Instantiate(specialBlock,specialBlock.transform.position,specialBlock.transform.rotation);
		block.transform.rotation *= CurrentBlock.transform.rotation * Quaternion.Euler(-22.5f,0,0);
	}
}
