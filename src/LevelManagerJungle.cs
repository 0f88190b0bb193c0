/*
 * Draws the Jungle level-select screen from PlayerPrefs keys ending in Jungle, overwriting the
 * shared Constants.starsPerLevel with this mode's stars before marking each unlocked entry.
 */
using UnityEngine;

public class LevelManagerJungle : MonoBehaviour
{
    public GameObject[] lockArray;

    // Use this for initialization
    void Start()
    {
        // A missing key reads as 0, so a first run starts at level 1.
        if (PlayerPrefs.GetInt("CurrentLevelJungle") == 0)
            PlayerPrefs.SetInt("CurrentLevelJungle", 1);

        Constants.starsPerLevel = MyPlayerPrefs.GetIntArray("starsPerLevelJungle", new int[30]);


        // Caps the loop below at the last lockArray entry and writes the capped value back.
        if (PlayerPrefs.GetInt("UnlockedLevelsJungle") > lockArray.Length - 1)
            PlayerPrefs.SetInt("UnlockedLevelsJungle", lockArray.Length - 1);


        for (int i = 0; i <= PlayerPrefs.GetInt("UnlockedLevelsJungle"); i++)
        {
            lockArray[i].transform.GetChild(0).gameObject.SetActive(false);

            if (Constants.starsPerLevel[i] > 0)
                lockArray[i].transform.GetChild(4).gameObject.SetActive(true);
            if (Constants.starsPerLevel[i] > 1)
                lockArray[i].transform.GetChild(5).gameObject.SetActive(true);
            if (Constants.starsPerLevel[i] > 2)
                lockArray[i].transform.GetChild(6).gameObject.SetActive(true);


            // CurrentLevelJungle counts from 1, so level 3 is marked at index 2 with child 7.
            if (PlayerPrefs.GetInt("CurrentLevelJungle") == i + 1)
                lockArray[i].transform.GetChild(7).gameObject.SetActive(true);
        }
    }


    // Update is called once per frame
    void Update()
    {
    }
}
