/*
 * Serializable record of everything written to the save file; SaveAndLoad copies DataManager and
 * GameManager fields into it and back. init sets first-run values, including fixed-length lists of
 * 14 store flags, 16 inventory ids and 16 counts, 4 race slots with 4 statuses, and 10 upgrade
 * levels.
 */
using System;
using UnityEngine;
using System.Collections.Generic;



[Serializable]
class InfoToSave
{

	//Numericos
	public int money;

	//Store

	public List<bool> store;

	//Inventory

	public List<int> inventory;

    //Inventory Cantidades

    public List<int> inventory_cant;

	//Raceslots 

	public List<bool> race_status; 

	//Race

	public List<int> race;

    //Upgrade Status

    public List<int> upgrade_status;
     
    //HighScore List

    public List<Score> score_list;

    //Current Score

    public float current_score;
    
	//Settings 

	//string
	public string player_name;

	//Character

	public character_data character_configuration;

	/// <summary>
	/// Starts as null after init, so readers of the loaded image must handle a save that has never
	/// stored one.
	/// </summary>
	public byte [] character_image;

	//Bolleanos

	public bool short_feet;

	//Int
	public int language;

    public int current_MoneyCurita;

    public int current_Upgrade_material;

    public int quality;

    public bool music;

    public bool sfx;

    public bool firstTime;


    //inicializar la clase
    public void init ()
	{
		
		character_image = null;
		player_name = "UnknowUser";
		short_feet = false;
		language = 0;
		character_configuration.gpr_skin_element = "Male_14";
		character_configuration.gpr_hair_element = "Male_21";
		character_configuration.gpr_short_element = "Male_32";
		character_configuration.gpr_tshirt_element = "Male_43";
		character_configuration.hair_color.r = 22;
		character_configuration.hair_color.g = 121;
		character_configuration.hair_color.b = 159;
		character_configuration.hair_color.a = 255;

        //$
        money = 0;
        current_MoneyCurita = 4;

        //CurrentMaterial
        current_Upgrade_material = -1;

		//Store
		//False: No esta comprado
		//True: Ya esta comprado
		store = new List<bool> ();

		//Inventory
		//-1: No hay ningun item
		//Cualquier otro numero es el id del item en la clase terrain data
		inventory = new List<int> ();

		//Inventory cantidad
		//Maximo 10
		inventory_cant = new List<int> ();

		//Race Status
		//False: El slot esta bloqueado 
		//True: El slot esta desbloqueado
		race_status = new List<bool> ();

		//Race
		//-1: No hay ningun item
		//Cualquier otro numero es el id del item en la clase terrain data
		race = new List<int> ();


        //Upgrades Status
        upgrade_status = new List<int>();



        //Inicializacion de listas
        for (int i=0; i<14; i++) {
			// Every one of the 14 store entries starts false.
			store.Add (false);
		}

		for (int i=0; i<16; i++) {
			inventory.Add (-1);
		}
		for (int i=0; i<16; i++) {
			inventory_cant.Add (0);
		}
			
		// The first status is added on its own and three more in the loop; all four are true, so
		// every race slot starts unlocked.
		race_status.Add (true);
		for (int i=1; i<4; i++) {
			race_status.Add (true);
		}

		for (int i=0; i<4; i++) {
			race.Add (-1);
		}


        // Trace: i = 0 to 3 adds 1 and i = 4 to 9 adds 0, giving [1,1,1,1,0,0,0,0,0,0].
        for (int i = 0; i < 10; i++)
        {
            if (i < 4)
            {
                upgrade_status.Add(1); 
            }
            else
            {
                upgrade_status.Add(0); 
            }
        }

        //Otros
        score_list = new List<Score>();
        // score_list starts empty, so ScoreUI fills no rows until scores are added.
        current_score = 0;

	}
}
