/*
 * Plain holder for one chosen level's number, its countdown time in seconds and the selected car
 * number.
 */
using UnityEngine;

public class LevelInfo
{
    int levelNumber;
    int levelTime;
    public int SelectedCar { set; get; }

    public int LevelNumber {
        get { return levelNumber; }

        set { levelNumber = value; }
    }

    public int LevelTime {
        get { return levelTime; }

        set { levelTime = value; }
    }
}
