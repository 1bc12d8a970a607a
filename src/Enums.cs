/*
 * Shared enums and serializable data structs used across the game.
 */
using System;
using UnityEngine;

struct Combos {
	public KeyCode keycode;
	public float destination;
}

/// <summary>
/// Selects which value scoreLb displays; none matches no branch, so the label's text is left
/// unchanged.
/// </summary>
public enum LabelType{
	none,
	Record,
	ActualScore,
	Coins,
	Curita
}

public enum PlayerState{
	Acero,
	Botas,
	Casco,
	Curita,
	Defensa,
	Impulse,
	Paracaidas,
	Planeador,
	TobilleraRodillera,
	Trailer,
	X2,
	X3,
	Sorpresa,
	Agachado,
	Stop,
	Running,
	Dead,
	Normal
}

public enum PositionToDesition{
	Center,
	Rigth,
	Left
}

public enum TriggerType{
	triggerLF,
	triggerRT,
	triggerCenter
}

public enum TypeConst{
	Constructor,
	Destructor
}

[Serializable]
public struct character_data {
	public string gpr_skin_element;
	public string gpr_hair_element;
	public string gpr_short_element;
	public string gpr_tshirt_element;
	public color_data hair_color;
}

[Serializable]
public struct color_data {
	/// <summary>
	/// Colour channels are stored as separate integers.
	/// </summary>
	public int r;
	public int g;
	public int b;
	public int a;
}

public enum language_enum{
	Spanish = 0,
	English = 1
}
