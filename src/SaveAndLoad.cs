/*
 * Keeps one persistent instance that copies the game's state between DataManager/GameManager and
 * an InfoToSave object and writes it with BinaryFormatter to Gamedata.dat under the persistent
 * data path. Start resets DataManager to its defaults and then loads the file if it exists, so a
 * missing file leaves the defaults in place. Save and Load copy the same fields in opposite
 * directions, and holding F5 or F9 triggers them. A nested binder limits which types the formatter
 * may create while reading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveAndLoad : MonoBehaviour
{
   
	/// <summary>
	/// Set by the first instance to wake; any later copy destroys itself, so every caller reaches
	/// the same object.
	/// </summary>
	public static  SaveAndLoad instance;



	InfoToSave info;
	BinaryFormatter formato;
	FileStream file;
	string rutaArchivo;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (instance != this) {
			DestroyImmediate (gameObject);
		}	


	}

	void Start ()
	{
		// FillSave overwrites the copied fields before each write, so of init's values only
		// current_MoneyCurita, which is never copied, reaches the file unchanged.
		info = new InfoToSave ();
        
		info.init ();
		formato = new BinaryFormatter ();
		formato.Binder = new SaveDataBinder ();
		rutaArchivo = Application.persistentDataPath + "/Gamedata.dat";
		// Defaults are applied before Load, so they remain whenever no save file exists.
		DataManager.instance.DefaultConfiguration ();

        // Load writes into DataManager.instance and GameManager.Instance, so both must be set by
        // the time this Start runs.
        Load ();
	}

    void Update ()
    {
        // GetKey is true on every frame the key is held, so holding F5 rewrites the file each
        // frame.
        if (Input.GetKey (KeyCode.F5)) {
			Save ();
		}

		if (Input.GetKey (KeyCode.F9)) {
			Load ();
		}
	}

	public void Load ()
	{
        
		if (File.Exists (rutaArchivo)) {
			using (file = File.Open (rutaArchivo,FileMode.Open)) {
				// Deserializing goes through SaveDataBinder, so a file naming a rejected type throws
				// SerializationException here instead of loading, and the file is closed all the same.
				info = formato.Deserialize (file) as InfoToSave;
				// FillLoad hands the loaded lists themselves to DataManager, so both refer to the same
				// list objects until the next Load.
				FillLoad ();
			}
		}

	}

	void FillLoad ()
	{

		DataManager.instance.Player_Name = info.player_name;

		DataManager.instance.Language = info.language;

		DataManager.instance.character_configuration = info.character_configuration;

		DataManager.instance.Character_Image = info.character_image;

		DataManager.instance.Short_Feet =  info.short_feet;

		DataManager.instance.money = info.money;

		DataManager.instance.store_items_status = info.store;

		DataManager.instance.inventory_id = info.inventory;

		DataManager.instance.inventory_id_cant = info.inventory_cant;

		DataManager.instance.race_slots_status = info.race_status;

		DataManager.instance.race_id = info.race;

		DataManager.instance.upgrade_status = info.upgrade_status;

		DataManager.instance.score_list = info.score_list;

		DataManager.instance.current_score = info.current_score;

        DataManager.instance.current_Upgrade_material = info.current_Upgrade_material;

        DataManager.instance.Quality = info.quality;

        GameManager.Instance.BackGround = info.music;

        GameManager.Instance.SFX = info.sfx;

        DataManager.instance.FirstTime = info.firstTime;

    }

	public void Save ()
	{
        
		FillSave ();
		// File.Create truncates an existing file, so each save replaces the whole previous
		// content.
		file = File.Create (rutaArchivo);
		formato.Serialize (file, info); 
		file.Close ();
	}

	void FillSave ()
	{

		info.player_name = DataManager.instance.Player_Name;

		info.language = DataManager.instance.Language;

		info.character_configuration = DataManager.instance.character_configuration;

		info.character_image = DataManager.instance.Character_Image;

		info.short_feet = DataManager.instance.Short_Feet;

		info.money = DataManager.instance.money;

		info.store = DataManager.instance.store_items_status;

		info.inventory = DataManager.instance.inventory_id;

		info.inventory_cant = DataManager.instance.inventory_id_cant;

		info.race_status = DataManager.instance.race_slots_status;

		info.race = DataManager.instance.race_id;

		info.upgrade_status = DataManager.instance.upgrade_status;

		info.score_list = DataManager.instance.score_list;

		info.current_score = DataManager.instance.current_score;

        info.current_Upgrade_material = DataManager.instance.current_Upgrade_material;

        info.quality = DataManager.instance.Quality;

        info.music = GameManager.Instance.BackGround;

        info.sfx = GameManager.Instance.SFX;

        info.firstTime = DataManager.instance.FirstTime;

    }

	// Only lets the save file bring back the game's own data types.
	sealed class SaveDataBinder : SerializationBinder
	{
		public override Type BindToType (string assemblyName, string typeName)
		{
			// Builds an assembly-qualified name; Type.GetType returns null when it cannot resolve
			// it, which is rejected like a disallowed type.
			Type type = Type.GetType (typeName + ", " + assemblyName);
			if (type == null || !IsAllowed (type)) {
				throw new SerializationException ("Unexpected type in save data: " + typeName);
			}
			return type;
		}

		/// <summary>
		/// Checks recursively: Score[] is reduced to Score, and List&lt;Score&gt; passes because
		/// List&lt;&gt; is the only generic definition accepted and its argument Score lives in the
		/// game's assembly. Dictionary&lt;,&gt; would be refused.
		/// </summary>
		static bool IsAllowed (Type type)
		{
			if (type.IsArray) {
				return IsAllowed (type.GetElementType ());
			}
			if (type.IsGenericType) {
				if (type.GetGenericTypeDefinition () != typeof(List<>)) {
					return false;
				}
				foreach (Type argument in type.GetGenericArguments ()) {
					if (!IsAllowed (argument)) {
						return false;
					}
				}
				return true;
			}
			if (type.IsPrimitive || type == typeof(string)) {
				return true;
			}
			if (type.Assembly == typeof(InfoToSave).Assembly) {
				return true;
			}
			// Value types from the UnityEngine namespace, such as Color32, pass; any other type
			// from another assembly is refused.
			return type.IsValueType && type.Namespace == "UnityEngine";
		}
	}
}
