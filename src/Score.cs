using UnityEngine;
using System;


/// <summary>
/// One high-score entry, a numeric score with date and time strings, stored in
/// InfoToSave.score_list.
/// </summary>
[Serializable]
public class Score
{
    public float score;
    public string date;
    public string time;

}
